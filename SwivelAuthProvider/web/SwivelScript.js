// Script of the second-factor page, read into it from the data folder: it shows the chosen
// challenge (Turing image, PIN pad, message or push) and fills the one-time code.
var swivelUrls = {};
var swivelType = '';
var swivelSessionId = '';
var swivelPushTimer = null;

function InitializeSwivelSettings(turingUrl, pinpadUrl, messageUrl, pushUrl, pushResponseUrl, sessionStartUrl) {
  swivelUrls = { turing: turingUrl, pinpad: pinpadUrl, message: messageUrl, onetouch: pushUrl,
    pushResponse: pushResponseUrl, session: sessionStartUrl };
}

// The configured type (none, turing, pinpad, message, push) as the drop-down names it.
function SelectSessionType(type) {
  swivelType = type == 'none' ? '' : type == 'push' ? 'onetouch' : type;
}

function WhenLoaded(action) {
  if (document.readyState == 'loading') {
    document.addEventListener('DOMContentLoaded', action);
  } else {
    action();
  }
}

function Show(id, visible) {
  var element = document.getElementById(id);
  if (element) {
    element.className = element.className.replace(/Hidden$/, '') + (visible ? '' : 'Hidden');
  }
}

function SelectLoginType(username) {
  swivelType = document.getElementById('LoginType').value;
  clearTimeout(swivelPushTimer);
  Show('spnOtc', swivelType != 'onetouch');
  Show('divTuring', swivelType == 'turing' || swivelType == 'message');
  Show('divPinpad', false);
  Show('divOneTouchMessage', false);
  Show('divButtonRow', swivelType == 'turing' || swivelType == 'message' || swivelType == 'onetouch');
  if (swivelType) {
    StartSession(username);
  }
}

function StartSession(username) {
  if (!swivelUrls.session) {
    RefreshImage(username);
    return;
  }
  var request = new XMLHttpRequest();
  request.open('GET', swivelUrls.session + '?username=' + encodeURIComponent(username) + '&random=' + Math.random());
  request.onload = function () {
    swivelSessionId = request.responseText.trim();
    WhenLoaded(function () { LoadImages('sessionid=' + encodeURIComponent(swivelSessionId)); });
  };
  request.send();
}

function RefreshImage(username) {
  WhenLoaded(function () { LoadImages('username=' + encodeURIComponent(username)); });
}

function LoadImages(query) {
  clearTimeout(swivelPushTimer);
  if (swivelType == 'pinpad') {
    for (var key = 0; key < 10; key++) {
      document.getElementById('pinpad' + key).src = swivelUrls.pinpad + '?' + query + '&padno=P:' + key + '&random=' + Math.random();
    }
    ShowPinPad();
  } else if (swivelUrls[swivelType]) {
    document.getElementById('imgTuring').src = swivelUrls[swivelType] + '?' + query + '&random=' + Math.random();
    if (swivelType == 'onetouch') {
      Show('divOneTouchMessage', true);
      PollPush();
    }
  }
}

function PollPush() {
  var request = new XMLHttpRequest();
  request.open('GET', swivelUrls.pushResponse + '?sessionid=' + encodeURIComponent(swivelSessionId) + '&random=' + Math.random());
  request.onload = function () {
    var answer = new DOMParser().parseFromString(request.responseText, 'text/xml');
    var result = answer.getElementsByTagName('Result')[0];
    if (result && result.textContent == 'PASS') {
      document.getElementById('otc').value = answer.getElementsByTagName('OTC')[0].textContent;
      document.getElementById('loginForm').submit();
    } else {
      swivelPushTimer = setTimeout(PollPush, 2000);
    }
  };
  request.send();
}

function ShowPinPad() {
  Show('divPinpad', true);
}

function AddDigit(key) {
  document.getElementById('otc').value += key;
}

function ClearOtc() {
  document.getElementById('otc').value = '';
}

// With a drop-down, the type it shows at first is started as if chosen.
WhenLoaded(function () {
  var select = document.getElementById('LoginType');
  if (select && select.tagName == 'SELECT' && select.value) {
    SelectLoginType(document.getElementById('userId').value);
  }
});
