/*
 * Builds the HTML that the AD FS page shows for the one-time-code step. GetFormPreRenderHtml emits
 * an optional content-security-policy meta tag, the stylesheet and script read from configured
 * files, and a call that hands six server URLs to InitializeSwivelSettings. GetFormHtml then emits
 * the form. Its buttons and inline scripts call script functions such as StartSession,
 * SelectLoginType and AddDigit. Each instance creates its own SwivelAuthClient and reads its
 * settings from it. The username, message and failure flag fixed at construction choose which form
 * is rendered.
 */
using System.Text;
using Microsoft.IdentityServer.Web.Authentication.External;
using System;
using System.IO;
using System.Web;

namespace com.cydalix.authprovider
{
  class SwivelAdapterPresentation : IAdapterPresentationForm
  {
    /// <summary>
    /// Written inside a p element ahead of everything else in GetFormHtml, but only when it is
    /// non-empty.
    /// </summary>
    private readonly string errorMessage;

    protected string Username { get; }
    /// <summary>
    /// When true, GetFormHtml skips the whole code-entry section and renders only the Unknown User
    /// phrase and the Continue button.
    /// </summary>
    protected bool IsPermanentFailure { get; }
    protected SwivelAuthClient Client { get; }
    protected SwivelSettings Settings { get; }

    /// <summary>
    /// Used when a login begins: there is no message and no failure.
    /// </summary>
    public SwivelAdapterPresentation(string name) : this(name, null, false) { }

    /// <summary>
    /// Carries a message with no username, as used by OnError.
    /// </summary>
    public SwivelAdapterPresentation(string message, bool isFailure) : this(null, message, isFailure) { }

    public SwivelAdapterPresentation(string name, string message, bool isFailure)
    {
      Username = name;
      IsPermanentFailure = isFailure;
      // Every presentation gets a new client, and Settings is whatever that client exposes, so the
      // page and the client read the same settings.
      Client = new SwivelAuthClient();
      Settings = Client.Settings;
      errorMessage = message;
    }

    public string GetPageTitle(int lcid)
    {
      return Settings.GetPhrase(lcid, "Page Title");
    }

    /// <summary>
    /// Copies the whole file into the builder. If the file is missing, a comment-style note naming
    /// the path is written in its place and false is returned. Both callers ignore the return
    /// value.
    /// </summary>
    private static bool AppendFromFile(StringBuilder script, string file)
    {
      if (File.Exists(file))
      {
        using (StreamReader reader = new StreamReader(file))
        {
          var text = reader.ReadToEnd();
          script.Append(text);
        }
        return true;
      }
      else
      {
        script.AppendFormat("/* Unable to locate custom file \"{0}\".", file);
        return false;
      }
    }

    public string GetFormPreRenderHtml(int lcid)
    {
      var sb = new StringBuilder();

      // The policy is added only for a Local image proxy. It allows the page's own origin plus the
      // proxy origin. For example, an https proxy path on port 8443 adds host:8443, while port 443
      // is left out because it is the scheme default.
      if (Settings.ImageProxyType == SwivelSettings.ImageProxyTypes.Local)
      {
       
        // Add a CSP header
        try
        {
          // The path is parsed before anything is appended. A relative, empty or malformed path
          // throws here, so the catch logs it and the page is built with no partial meta tag.
          var proxyUrl = new Uri(Settings.LocalProxyPath);
          
          sb.Append("<meta http-equiv=\"content-security-policy\" content=\"default-src 'self' ");
          sb.Append(proxyUrl.Scheme);
          sb.Append("://");
          sb.Append(proxyUrl.Host);
          if (!proxyUrl.IsDefaultPort)
          {
            sb.Append(":");
            sb.Append(proxyUrl.Port);
          }
          sb.Append(" 'unsafe-inline' 'unsafe-eval'\">\n");
        }
        catch
        {
          Logger.DefaultLogger.LogError("Proxy host empty or invalid: {0}", Settings.LocalProxyPath);
         
        }
      }


      sb.Append("<style>\n");
      AppendFromFile(sb, Settings.StylesheetPath);
      sb.Append("\n</style>\n");

      sb.Append("<script>\n");
      AppendFromFile(sb, Settings.JavaScriptPath);
      sb.Append("\n</script>\n");

      // The six URLs are passed in a fixed order, which InitializeSwivelSettings must read in the
      // same order.
      sb.AppendFormat("<script>InitializeSwivelSettings(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\")</script>\n",
          Settings.TuringUrl, Settings.PinpadUrl, Settings.MessageUrl, Settings.PushUrl, Settings.PushResponseUrl, Settings.SessionStartUrl);

      return sb.ToString();
    }

    public string GetFormHtml(int lcid)
    {
      var sb = new StringBuilder();

      if (!string.IsNullOrEmpty(errorMessage))
      {
        sb.Append("<p>");
        sb.Append(errorMessage);
        sb.Append("</p>");
      }

      if (!IsPermanentFailure)
      {
        // The form opens for every user, so one unknown to the server (let through when
        // AllowNonSwivelUsers is on) can still post Continue.
        sb.AppendFormat(@"
  <form method='post' id='loginForm' autocomplete='off'>
    <input id='context' type='hidden' name='Context' value='%Context%'/>
    <input id='authMethod' type='hidden' name='AuthMethod' value='%AuthMethod%'/>
    <input id='userId' type='hidden' name='userId' value='{0}' />
", FormUsername);
        // True either when AllowNonSwivelUsers is off or when the server knows the user; otherwise
        // only the Unknown User phrase appears before Continue.
        if (UserExists())
        {
          // Only Turing, Message and Push render a picture into imgTuring. Pinpad and None do not
          // count here.
          bool showImage = (Settings.LoginImageType.Has(SwivelImageTypeEnum.Turing)
                         || Settings.LoginImageType.Has(SwivelImageTypeEnum.Message)
                         || Settings.LoginImageType.Has(SwivelImageTypeEnum.Push));

          bool showSelect;
          bool autoPin = false;
          bool onetouch = false;

          // A value in the range 0 to 99999 is appended to each image URL so that repeated loads
          // use differing query strings.
          Random rnd = new Random();
          int random = rnd.Next(100000);

          // When several login types are allowed, a dropdown is built with one option per type.
          // The options appear in a fixed order: None, Turing, PinPad, Message, One Touch.
          if (!Settings.LoginImageType.SingleValued)
          {
            sb.AppendFormat("<div class='fieldRow'><span class='fieldLabel'>{0}:</span> ", Settings.GetPhrase(lcid, "Login Type"));
            sb.AppendFormat("<span class='fieldValue'><select id='LoginType' onchange='SelectLoginType(\"{0}\")'>", FormUsername);
            if (Settings.LoginImageType.Has(SwivelImageTypeEnum.None))
            {
              sb.AppendFormat("<option value=''>{0}</option>", Settings.GetPhrase(lcid, "None"));
            }
            if (Settings.LoginImageType.Has(SwivelImageTypeEnum.Turing))
            {
              sb.AppendFormat("<option value='turing'>{0}</option>", Settings.GetPhrase(lcid, "Turing"));
            }
            if (Settings.LoginImageType.Has(SwivelImageTypeEnum.Pinpad))
            {
              sb.AppendFormat("<option value='pinpad'>{0}</option>", Settings.GetPhrase(lcid, "PinPad"));
            }
            if (Settings.LoginImageType.Has(SwivelImageTypeEnum.Message))
            {
              sb.AppendFormat("<option value='message'>{0}</option>", Settings.GetPhrase(lcid, "Message"));
            }
            if (Settings.LoginImageType.Has(SwivelImageTypeEnum.Push))
            {
              sb.AppendFormat("<option value='onetouch'>{0}</option>", Settings.GetPhrase(lcid, "One Touch"));
            }
            sb.Append("</select></span></div><br/>");
            showSelect = true;
          }
          else
          {
            // With a single type, a hidden LoginType field holds ChosenImageType and an inline
            // script selects that session type at once.
            sb.AppendFormat("<input type='hidden' id='LoginType' value='{0}' />", Settings.ChosenImageType);
            sb.AppendFormat("<script>SelectSessionType('{0}');</script>", Settings.ChosenImageType);
            // Hides the code row. Example: Pinpad only with HideOtc on gives onetouch true. That
            // also makes showSelect true, which hides the Turing div, while autoPin true hides the
            // Refresh row.
            onetouch = Settings.LoginImageType.Has(SwivelImageTypeEnum.Push)
                    || (Settings.LoginImageType.Has(SwivelImageTypeEnum.Pinpad) && Settings.HideOtc);
            showSelect = onetouch;
            // With only None or only Pinpad configured, the Refresh button row below is hidden.
            autoPin = (Settings.LoginImageType.Is(SwivelImageTypeEnum.None) || Settings.LoginImageType.Is(SwivelImageTypeEnum.Pinpad));
          }
          // OTC Row
          sb.AppendFormat("<div id='spnOtc' class='fieldRow{0}'><span class='fieldLabel'>{1}:</span> <span class='fieldValue'><input id='otc' name='otc' type='password' /></span></div><br/>",
              onetouch ? "Hidden" : "", Settings.GetPhrase(lcid, "Otc"));
          // Turing Row
          sb.Append("<div id='divTuring' class='turing");
          // The Turing div starts hidden whenever a dropdown is shown or one-touch applies.
          if (showSelect)
          {
            sb.Append("Hidden");
          }
          sb.Append("'><img id='imgTuring' src='");
          // The image src stays empty unless images are shown automatically and one of the three
          // Is checks below matches.
          if (Settings.AutoShowImage && showImage)
          {
            if (Settings.LoginImageType.Is(SwivelImageTypeEnum.Turing))
            {
              // The query carries the adjusted, URL-encoded username, the client's standby flag
              // and the random value.
              sb.AppendFormat("{0}?username={1}&standby={2}&random={3}", Client.TuringUrl, EncodedUsername, Client.UseStandby, random);
            }
            else if (Settings.LoginImageType.Is(SwivelImageTypeEnum.Message))
            {
              sb.AppendFormat("{0}?username={1}&standby={2}&random={3}",
                Client.MessageUrl, EncodedUsername, Client.UseStandby, random);
            }
            else if (Settings.LoginImageType.Is(SwivelImageTypeEnum.Push)) // Must be Push
            {
              sb.AppendFormat("{0}?username={1}&standby={2}&random={3}",
                Client.PushUrl, EncodedUsername, Client.UseStandby, random);
            }
          }
          sb.Append("' /></div>\n");

          if (Settings.LoginImageType.Has(SwivelImageTypeEnum.Push))
          {
            sb.AppendFormat("<div id='divOneTouchMessage' class='messageRowHidden'>{0}</div>",
              Settings.GetPhrase(lcid, "Waiting for One Touch"));
          }
          // Turing Button Row
          bool autoCheck = Settings.ImageProxyType != SwivelSettings.ImageProxyTypes.Direct;
          sb.AppendFormat("<div id='divButtonRow' class='buttonRow{0}'><span class='turingButton'><input type='button' value='{1}' onclick='{2}(\"{3}\")' /></span></div>\n",
                  autoPin ? "Hidden" : "", // On button row, if pinpad or no display might do, hide it.
                  Settings.GetPhrase(lcid, "Refresh"), autoCheck ? "StartSession" : "RefreshImage", FormUsername);
          // Load image
          if (Settings.AutoShowImage)
          {
            // For Push or Pinpad with automatic display, the session starts as soon as the page
            // loads, with no click needed.
            if (Settings.LoginImageType.Is(SwivelImageTypeEnum.Push) || Settings.LoginImageType.Is(SwivelImageTypeEnum.Pinpad))
            {
              // Character references are not decoded inside a script element, so the name is
              // escaped as a script string there.
              sb.AppendFormat("<script>StartSession(\"{0}\");</script>", HttpUtility.JavaScriptStringEncode(Client.AdjustUsername(Username)));
            }
          }
          // Pinpad Rows
          if (Settings.LoginImageType.Has(SwivelImageTypeEnum.Pinpad))
          {
            // Ten image buttons are laid out as 1 to 3, then 4 to 7, then 8, 9 and 0. Each calls
            // AddDigit with its own digit, and the whole block starts hidden.
            sb.Append("<div id='divPinpad' class='pinpadHidden");
            sb.Append("'>\n");
            for (int i = 1; i <= 3; i++)
            {
              sb.AppendFormat("<img id='pinpad{0}' class='pinpadButton'", i);
              sb.AppendFormat(" onclick='AddDigit({0})' />\n", i);
            }
            sb.Append("<div class='pinpadRow'>\n");
            for (int i = 4; i <= 7; i++)
            {
              sb.AppendFormat("<img id='pinpad{0}' class='pinpadButton'", i);
              sb.AppendFormat(" onclick='AddDigit({0})' />\n", i);
            }
            sb.Append("</div>\n<div class='pinpadRow'>\n");
            for (int i = 8; i <= 9; i++)
            {
              sb.AppendFormat("<img id='pinpad{0}' class='pinpadButton'", i);
              sb.AppendFormat(" onclick='AddDigit({0})' />\n", i);
            }
            sb.Append("<img id='pinpad0' class='pinpadButton'");
            sb.Append(" onclick='AddDigit(0)' />\n");
            sb.AppendFormat("</div>\n<div class='pinpadButtonRow'><span class='pinpadButton'><input type='button' value='{0}' onclick='ClearOtc()' /></span>",
              Settings.GetPhrase(lcid, "clear"));
            // This Refresh restarts the session for the user when autoCheck is on; otherwise it
            // calls ShowPinPad.
            sb.AppendFormat("<span class='pinpadButton'><input type='button' value='{0}' onclick='{1}' /></span>",
              Settings.GetPhrase(lcid, "refresh"), autoCheck ? "StartSession(\"" + FormUsername + "\")" : "ShowPinPad()");
            sb.Append("</div>\n</div>\n");
          }
        }
        else
        {
          // A user the server does not know, let through with AllowNonSwivelUsers, is told that
          // Continue finishes the login.
          sb.Append(Settings.GetPhrase(lcid, "Unknown User"));
        }
        sb.Append("</p>");
      }
      else
      {
        sb.AppendFormat(Settings.GetPhrase(lcid, "Unknown User"));
      }
      // Every branch ends with the Continue submit button and the closing form tag.
      sb.AppendFormat(@"
    <input id='continueButton' type='submit' name='Continue' value='{0}' />
  </form>", Settings.GetPhrase(lcid, "Continue"));
      return sb.ToString();
    }

    /// <summary>
    /// The server is asked only when AllowNonSwivelUsers is on. Example: with the setting off, this
    /// returns true without a call; with it on and the server not knowing the user, it returns
    /// false.
    /// </summary>
    private bool UserExists()
    {
      return !Settings.AllowNonSwivelUsers || Client.UserExists(Username);
    }

    /// <summary>
    /// URL-encoded form of the adjusted username, for image query strings.
    /// </summary>
    private String EncodedUsername { get => HttpUtility.UrlEncode(Client.AdjustUsername(Username)); }

    /// <summary>
    /// HTML-encoded form of the adjusted username, for attributes and handler arguments in the
    /// form.
    /// </summary>
    private String FormUsername { get => HttpUtility.HtmlEncode(Client.AdjustUsername(Username)); }
  }
}
