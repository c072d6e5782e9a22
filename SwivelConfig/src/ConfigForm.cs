/*
 * Shows the SwivelSettings loaded from configuration in a tabbed dialog, tracks the user's edits,
 * and writes them back. The tabs shown depend on settings.AuthenticationProviderEnabled: when it
 * is true the Proxy tab is removed and the Settings and Languages tabs are used, otherwise those
 * two are removed and only the Proxy tab holds server fields. The inLoad counter is raised
 * whenever code, not the user, fills controls, so that ControlValueChanged and the cascading
 * handlers ignore those events. OK, Cancel and Save call SaveSettings only when settingsChanged is
 * set. A save in provider mode sets restartRequired, which makes closing the form offer to restart
 * the adfssrv service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;

namespace com.cydalix.authprovider {
    public partial class ConfigForm : System.Windows.Forms.Form {
        /// <summary>
        /// Text of the first drpLanguages item, which stands for LCID 0. Every other item is a
        /// boxed int, and LanguageSelected maps this string back to 0.
        /// </summary>
        private const String DEFAULT_LCID = "[default]";
        /// <summary>
        /// Service name handed to ServiceController in RestartService.
        /// </summary>
        private const String ADFS_SERVICE = "adfssrv";
        /// <summary>
        /// Helper program looked for in the same folder as this executable and run by
        /// VirtDirClicked.
        /// </summary>
        private const String PROXY_CONFIG_EXE = "SetSwivelProxy.exe";

        /// <summary>
        /// Read once when the form is built. Every edit is copied into this object and persisted
        /// only by SaveToConfiguration in SaveSettings.
        /// </summary>
        private readonly SwivelSettings settings = SwivelSettings.SettingsFromConfiguration;
        /// <summary>
        /// Set by user edits and cleared at the end of SetValues and SaveSettings. It decides
        /// whether OK and Save write anything and whether Cancel asks first.
        /// </summary>
        private bool settingsChanged;
        /// <summary>
        /// Set only by SaveSettings and read when the form closes.
        /// </summary>
        private bool restartRequired;
        /// <summary>
        /// Nesting counter, not a bool, so that SetValues calling ShowLanguage does not clear it
        /// early. Each method that fills controls increments it first and decrements it afterwards,
        /// and handlers treat any nonzero value as a programmatic change.
        /// </summary>
        private int inLoad;
        /// <summary>
        /// Maps LCID (0 is the default locale) to a map of phrase ID to text. It is built only in
        /// provider mode, edited by the grid, and every entry is written back on save.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> languages;
        /// <summary>
        /// Locale shown in the grid; LanguagePhraseChanged writes edits into languages under this
        /// key.
        /// </summary>
        private int currentLcid;
        /// <summary>
        /// Virtual directory used to build the proxy URLs. It comes from settings, from txtVirtDir
        /// or txtVirtDir2, or defaults to "/" in ImageSourceChanged.
        /// </summary>
        private string localProxyPath;

        public ConfigForm() {
            InitializeComponent();
            // Controls are filled later by FormLoad, not here.
            inLoad = 0;
        }

        private void SetValues() {
            // FormLoad already sets inLoad to 1 before calling, so this makes it 2 while the
            // controls are filled.
            inLoad += 1; // avoid settings flag changing as we initialise

            if (settings.AuthenticationProviderEnabled) {
                tabControl.TabPages.Remove(tabProxy);
                txtServer.Text = settings.Server;
                txtPort.Text = settings.Port.ToString(System.Globalization.CultureInfo.InvariantCulture);
                txtContext.Text = settings.Context;
                txtSecret.Text = settings.Secret;
                txtConfirmSecret.Text = settings.Secret;
                drpSecure.SelectedIndex = settings.Ssl ? 1 : 0;
                chkSelfSigned.Checked = settings.AcceptSelfSigned;
                chkAllowUnknown.Checked = settings.AllowNonSwivelUsers;
                chkIgnoreDomainPrefix.Checked = settings.IgnoreDomainPrefix;
                chkIgnoreDomainSuffix.Checked = settings.IgnoreDomainSuffix;
                chkHideOtc.Checked = settings.HideOtc;

                var remoteProxy = false;
                // With image type None the checkboxes keep their designer state (unchecked), and
                // neither the image source nor chkAutoShow is set up.
                if (settings.LoginImageType.Equals(SwivelImageType.None)) {
                    drpImageSource.Enabled = false;
                    lnkVirtDir.Visible = false;
                    txtVirtDir.Visible = false;
                }
                else {
                    chkNone.Checked = settings.LoginImageType.Has(SwivelImageTypeEnum.None);
                    chkTuring.Checked = settings.LoginImageType.Has(SwivelImageTypeEnum.Turing);
                    chkPinpad.Checked = settings.LoginImageType.Has(SwivelImageTypeEnum.Pinpad);
                    chkMessage.Checked = settings.LoginImageType.Has(SwivelImageTypeEnum.Message);
                    chkPush.Checked = settings.LoginImageType.Has(SwivelImageTypeEnum.Push);
                    // Dropdown indexes 0 to 3 follow the item order: Swivel direct, Local Proxy,
                    // Remote Proxy, Define Manually. Setting SelectedIndex raises
                    // ImageSourceChanged, which skips its URL rebuild because inLoad is nonzero.
                    switch (settings.ImageProxyType) {
                        case SwivelSettings.ImageProxyTypes.Direct:
                            drpImageSource.SelectedIndex = 0;
                            txtVirtDir.Text = "";
                            txtVirtDir.Visible = false;
                            lnkVirtDir.Visible = false;
                            break;
                        case SwivelSettings.ImageProxyTypes.Local:
                            drpImageSource.SelectedIndex = 1;
                            localProxyPath = settings.LocalProxyPath;
                            txtVirtDir.Text = localProxyPath;
                            txtVirtDir.Visible = true;
                            lnkVirtDir.Visible = true;
                            // The link that runs the proxy helper is clickable only when
                            // settings.ProxyEnabled is true.
                            lnkVirtDir.Enabled = settings.ProxyEnabled;
                            break;
                        case SwivelSettings.ImageProxyTypes.Remote:
                            drpImageSource.SelectedIndex = 2;
                            localProxyPath = settings.LocalProxyPath;
                            txtVirtDir.Text = localProxyPath;
                            txtVirtDir.Visible = true;
                            lnkVirtDir.Visible = true;
                            // Remote shows the stored path, but the link stays disabled.
                            lnkVirtDir.Enabled = false;
                            break;
                        default:
                            drpImageSource.SelectedIndex = 3;
                            // remoteProxy is set true only in this manual case, and it alone makes
                            // the Turing, Message and session URL boxes editable below.
                            remoteProxy = true;
                            txtVirtDir.Text = "";
                            txtVirtDir.Visible = false;
                            lnkVirtDir.Visible = false;
                            break;
                    }

                    chkAutoShow.Visible = true;
                    chkAutoShow.Checked = settings.AutoShowImage;
                }
                txtTuringUrl.Text = settings.TuringUrl;
                // Each URL box is editable only in the manual case and only if its type is
                // selected. Pinpad and push boxes always start disabled.
                txtTuringUrl.Enabled = remoteProxy && settings.LoginImageType.Has(SwivelImageTypeEnum.Turing);
                txtMessageUrl.Text = settings.MessageUrl;
                txtMessageUrl.Enabled = remoteProxy && settings.LoginImageType.Has(SwivelImageTypeEnum.Message);
                txtPinpadUrl.Text = settings.PinpadUrl;
                txtPinpadUrl.Enabled = false;
                txtPushUrl.Text = settings.PushUrl;
                txtPushUrl.Enabled = false;
                txtPushResponseUrl.Text = settings.PushResponseUrl;
                txtPushResponseUrl.Enabled = false;
                txtSessionUrl.Text = settings.SessionStartUrl;
                txtSessionUrl.Enabled = remoteProxy;

                // Only positive LCIDs get dropdown entries, added as boxed ints, because LCID 0 is
                // already the DEFAULT_LCID string at index 0.
                var phrases = settings.GetLanguages();
                drpLanguages.Items.Clear();
                drpLanguages.Items.Add(DEFAULT_LCID);
                foreach(var listedLcid in phrases.Where(lcid => lcid > 0)) {
                    drpLanguages.Items.Add(listedLcid);
                }
                // The LanguageSelected event this raises is ignored while inLoad is set;
                // ShowLanguage(0) below fills the grid instead.
                drpLanguages.SelectedIndex = 0;
                languages = new Dictionary<int, Dictionary<string, string>>();
                // Every LCID from GetLanguages, including 0, gets a full copy of its phrases keyed
                // by phrase ID.
                foreach(var applied in phrases) {
                    languages[applied] = new Dictionary<string, string>();
                    foreach(string phraseId in settings.GetPhraseIds()) {
                        languages[applied][phraseId] = settings.GetPhrase(applied, phraseId);
                    }
                }
                // Must run after languages is built, so that LCID 0 is found in the cache.
                ShowLanguage(0);
            }
            else {
                // Proxy-only mode: only server, secret, ADFS host and virtual directory are shown.
                // The image and language state stays unset.
                tabControl.TabPages.Remove(tabSettings);
                tabControl.TabPages.Remove(tabLanguages);
                txtServer2.Text = settings.Server;
                txtPort2.Text = settings.Port.ToString(System.Globalization.CultureInfo.InvariantCulture);
                txtContext2.Text = settings.Context;
                txtAdfsUrl.Text = settings.AdfsUrl;
                txtSecret2.Text = settings.Secret;
                txtConfirmSecret2.Text = settings.Secret;
                drpSecure2.SelectedIndex = settings.Ssl ? 1 : 0;
                chkSelfSigned2.Checked = settings.AcceptSelfSigned;
                localProxyPath = settings.LocalProxyPath;
                txtVirtDir2.Text = localProxyPath;
            }

            // The dropdown index equals the numeric LoggingLevel value; SaveSettings casts it back
            // the same way.
            drpLogLevel.SelectedIndex = (int)settings.LogLevel;
            // The log date and cutoff are not stored in settings; they reset to today and 30 days
            // on each load.
            logDatePicker.Value = DateTime.Today;
            numLogCutoff.Value = 30;

            // Each protocol box is checked when its flag bit is set in ClientTlsVersion.
            chkSsl3.Checked = (settings.ClientTlsVersion & SecurityProtocolType.Ssl3) != 0;
            chkTls.Checked = (settings.ClientTlsVersion & SecurityProtocolType.Tls) != 0;
            chkTls11.Checked = (settings.ClientTlsVersion & SecurityProtocolType.Tls11) != 0;
            chkTls12.Checked = (settings.ClientTlsVersion & SecurityProtocolType.Tls12) != 0;

            // There is no default branch, so any other proxy type leaves the dropdown unselected.
            // Setting an index raises ProxyTypeSelectedIndexChanged, which enables txtProxy only
            // for Manual.
            switch(settings.WebProxyType) {
                case SwivelSettings.WebProxyTypes.Manual:
                    drpProxyType.SelectedIndex = 2;
                    txtProxy.Text = settings.WebProxy;
                    break;
                case SwivelSettings.WebProxyTypes.None:
                    drpProxyType.SelectedIndex = 0;
                    break;
                case SwivelSettings.WebProxyTypes.Automatic:
                    drpProxyType.SelectedIndex = 1;
                    break;
            }
            txtUserAgent.Text = settings.UserAgent;
            listHeaders.Items.Clear();
            // Headers are shown as "key = value"; SaveSettings splits them again at the first '='.
            foreach(var header in settings.WebHeaders.Select(header => header.Key + " = " + header.Value)) {
                listHeaders.Items.Add(header);
            }

            // Needed because ImageTypeCheckChanged, raised by the image checkboxes above, sets
            // settingsChanged without looking at inLoad.
            settingsChanged = false;
            inLoad--;
        }

        /// <summary>
        /// Shared change handler. The other handlers call it at their end, so it marks settings
        /// dirty only for user actions.
        /// </summary>
        private void ControlValueChanged(object sender, EventArgs e) {
            if (inLoad == 0) {
                settingsChanged = true;
            }
        }

        /// <summary>
        /// Uses the cached dictionary for the LCID when there is one, so the fill below also adds
        /// to that cached entry. Otherwise it builds a new dictionary from settings (or an empty
        /// one), which is not stored in languages.
        /// </summary>
        private void ShowLanguage(int lcid) {
            inLoad++;
            Dictionary<string, string> displayed;

            if (languages.ContainsKey(lcid)) {
                displayed = languages[lcid];
            }
            else {
                displayed = new Dictionary<string, string>();
                if (settings.HasLanguage(lcid)) {
                    settings.CopyLanguage(lcid, displayed);
                }
            }

            // Each phrase ID with no text gets the ID itself as its text; for example, a missing
            // "prompt" is shown as "prompt".
            foreach(var id in settings.GetPhraseIds().Where(id => !displayed.ContainsKey(id))) {
                displayed[id] = id;
            }

            // Refilling the rows happens under raised inLoad, so LanguagePhraseChanged does not
            // write the refill back into languages.
            gridPhrases.Rows.Clear();
            foreach (KeyValuePair<string,string> kvp in displayed) {
                gridPhrases.Rows.Add(kvp.Key, kvp.Value);
            }

            currentLcid = lcid;
            // The selection holds boxed ints, so Equals is true only for a matching int item. Any
            // selection change made here raises LanguageSelected, which is ignored while inLoad is
            // raised.
            if (!currentLcid.Equals(drpLanguages.SelectedItem)) {
                drpLanguages.SelectedItem = currentLcid;
            }
            inLoad--;
        }

        private void LanguageSelected(object sender, EventArgs e) {
            // Ignored during programmatic selection, which also stops ShowLanguage from
            // re-entering through its own SelectedItem update.
            if (inLoad == 0 && drpLanguages.SelectedItem != null) {
                int lcid;

                // Items added at load time are ints, but for the DEFAULT_LCID text item, which is
                // LCID 0. Any other item is parsed from its text, and a failed parse leaves the grid
                // unchanged.
                if (drpLanguages.SelectedItem is int) {
                    ShowLanguage((int) drpLanguages.SelectedItem);
                }
                else if (DEFAULT_LCID.Equals(drpLanguages.SelectedItem)) {
                    ShowLanguage(0);
                }
                else if (Int32.TryParse(drpLanguages.SelectedItem.ToString(), out lcid)) {
                    ShowLanguage(lcid);
                }
            }
        }

        private void LanguagePhraseChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
            if (inLoad == 0) {
                var row = e.RowIndex;
                // Rows with a negative index, such as header cells, are skipped.
                if (row >= 0 && row < gridPhrases.RowCount) {
                    var gridRow = gridPhrases.Rows[row];
                    // Column 0 is the read-only phrase ID, which is the key.
                    var key = gridRow.Cells[0].Value.ToString();
                    // A cleared cell falls back to the default-locale text for that key, or to ""
                    // if there is none. For example, clearing key "x" while locale 1036 is shown
                    // stores languages[0]["x"] under 1036.
                    var value = gridRow.Cells[1].Value == null ? (languages[0].ContainsKey(key) ? languages[0][key] : "")
                        : gridRow.Cells[1].Value.ToString();
                    languages[currentLcid][key] = value;
                    settingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Asks for a locale ID. IDs of 0 or less are ignored, since 0 is the default and the
        /// dropdown lists only positive IDs.
        /// </summary>
        private void AddLocaleClick(object sender, EventArgs e) {
            var selector = new LanguageSelectForm();
            if (selector.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                var localeId = selector.LocaleId;
                if (localeId <= 0) {
                    return;
                }
                // A locale is created only if it is neither cached nor already in settings. Either
                // way it is then shown.
                if (!(languages.ContainsKey(localeId) || settings.HasLanguage(localeId))) {
                    CreateLocale(localeId);
                    // Added as a boxed int so that the int branch of LanguageSelected handles it.
                    drpLanguages.Items.Add(localeId);
                    settingsChanged = true;
                }
                ShowLanguage(localeId);
            }
        }

        private void CreateLocale(int localeId) {
            // Caches the phrase map that settings.CreateLocale returns for the new locale.
            languages[localeId] = settings.CreateLocale(localeId);
        }

        /// <summary>
        /// Copies the controls of the active mode into settings and then persists them. A bad port
        /// or mismatched secrets only show a message and keep the old value, while every other
        /// field is still saved.
        /// </summary>
        private void SaveSettings() {
            if (settings.AuthenticationProviderEnabled) {
                settings.Ssl = drpSecure.SelectedIndex == 1;
                settings.Server = txtServer.Text;
                int port;
                // For example, "8443" sets 8443, while "84a3" fails the parse and keeps the
                // previous port.
                if (Int32.TryParse(txtPort.Text, out port)) {
                    settings.Port = port;
                }
                else {
                    System.Windows.Forms.MessageBox.Show("Invalid port value: \"" + txtPort.Text + "\". Value not changed",
                            "Validation error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                settings.Context = txtContext.Text;
                settings.AcceptSelfSigned = chkSelfSigned.Checked;
                // An empty secret box keeps the stored secret. A non-empty one must match the
                // confirm box exactly under an ordinal comparison.
                if (!string.IsNullOrEmpty(txtSecret.Text)) {
                    if (string.CompareOrdinal(txtSecret.Text, txtConfirmSecret.Text) != 0) {
                        System.Windows.Forms.MessageBox.Show("Secrets do not match: not changed",
                                "Secret mismatch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else {
                        settings.Secret = txtSecret.Text;
                    }
                }
                settings.AllowNonSwivelUsers = chkAllowUnknown.Checked;
                settings.IgnoreDomainPrefix = chkIgnoreDomainPrefix.Checked;
                settings.IgnoreDomainSuffix = chkIgnoreDomainSuffix.Checked;
                settings.HideOtc = chkHideOtc.Checked;

                // Index -1 falls through to Manual along with index 3.
                switch(drpImageSource.SelectedIndex) {
                    case 0:
                        settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Direct;
                        break;
                    case 1:
                        settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Local;
                        settings.LocalProxyPath = localProxyPath;
                        break;
                    case 2:
                        settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Remote;
                        settings.LocalProxyPath = localProxyPath;
                        break;
                    default:
                        settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Manual;
                        break;
                }

                // The image type is built from the checkboxes. A URL is written only while its box
                // is enabled, so the text of disabled boxes never reaches settings.
                var imageType = SwivelImageType.Empty;
                if (chkTuring.Checked) {
                    imageType = imageType.Add(SwivelImageTypeEnum.Turing);
                    if (txtTuringUrl.Enabled) {
                        settings.TuringUrl = txtTuringUrl.Text;
                    }
                }
                if (chkPinpad.Checked) {
                    imageType = imageType.Add(SwivelImageTypeEnum.Pinpad);
                    if (txtPinpadUrl.Enabled) {
                        settings.PinpadUrl = txtPinpadUrl.Text;
                    }
                }
                if (chkMessage.Checked) {
                    imageType = imageType.Add(SwivelImageTypeEnum.Message);
                    if (txtMessageUrl.Enabled) {
                        settings.MessageUrl = txtMessageUrl.Text;
                    }
                }
                if (chkPush.Checked) {
                    imageType = imageType.Add(SwivelImageTypeEnum.Push);
                    if (txtPushUrl.Enabled) {
                        settings.PushUrl = txtPushUrl.Text;
                        settings.PushResponseUrl = txtPushResponseUrl.Text;
                    }
                }
                if (txtSessionUrl.Enabled) {
                    settings.SessionStartUrl = txtSessionUrl.Text;
                }
                // None is added when chkNone is checked or when nothing else is, so the saved type
                // is never Empty. For example, Turing alone gives Turing, and no boxes checked
                // gives None.
                if (chkNone.Checked || imageType.Equals(SwivelImageType.Empty)) {
                    imageType = imageType.Add(SwivelImageTypeEnum.None);
                }
                settings.LoginImageType = imageType;
                settings.AutoShowImage = chkAutoShow.Checked;

                // Writes every cached locale, including LCID 0, whether or not it was edited.
                foreach(var language in languages) {
                    settings.UpdateLanguage(language.Key, language.Value);
                }
                // With no selection (index -1), level 0 is saved.
                settings.LogLevel = (LoggingLevel)(drpLogLevel.SelectedIndex < 0 ? 0 : drpLogLevel.SelectedIndex);
            }
            else {
                settings.Ssl = drpSecure2.SelectedIndex == 1;
                settings.Server = txtServer2.Text;
                int port;
                if (Int32.TryParse(txtPort2.Text, out port)) {
                    settings.Port = port;
                }
                else {
                    System.Windows.Forms.MessageBox.Show("Invalid port value: \"" + txtPort2.Text + "\". Value not changed",
                            "Validation error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                settings.Context = txtContext2.Text;
                settings.AcceptSelfSigned = chkSelfSigned2.Checked;
                var adfsUrl = txtAdfsUrl.Text;
                if (!string.IsNullOrEmpty(adfsUrl) && !adfsUrl.StartsWith("https://") && !adfsUrl.StartsWith("http://")) {
                    adfsUrl = "https://" + adfsUrl;
                }
                settings.AdfsUrl = adfsUrl;
                if (!string.IsNullOrEmpty(txtSecret2.Text)) {
                    if (string.CompareOrdinal(txtSecret2.Text, txtConfirmSecret2.Text) != 0) {
                        System.Windows.Forms.MessageBox.Show("Secrets do not match: not changed",
                                "Secret mismatch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else {
                        settings.Secret = txtSecret2.Text;
                    }
                }
                // Proxy mode always saves a Local image proxy with the path from txtVirtDir2.
                settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Local;
                settings.LocalProxyPath = localProxyPath;
            }

            // Starts from SystemDefault and ORs in each checked protocol. If none are checked,
            // SystemDefault is saved as is.
            var tlsVersion = SecurityProtocolType.SystemDefault;
            if (chkSsl3.Checked) { tlsVersion = tlsVersion | SecurityProtocolType.Ssl3; }
            if (chkTls.Checked) { tlsVersion = tlsVersion | SecurityProtocolType.Tls; }
            if (chkTls11.Checked) { tlsVersion = tlsVersion | SecurityProtocolType.Tls11; }
            if (chkTls12.Checked) { tlsVersion = tlsVersion | SecurityProtocolType.Tls12; }
            settings.ClientTlsVersion = tlsVersion;

            // With no selection (index -1), WebProxyType and WebProxy keep their previous values.
            switch(drpProxyType.SelectedIndex) {
                case 0:
                    settings.WebProxyType = SwivelSettings.WebProxyTypes.None;
                    settings.WebProxy = "";
                    break;
                case 1:
                    settings.WebProxyType = SwivelSettings.WebProxyTypes.Automatic;
                    settings.WebProxy = "";
                    break;
                case 2:
                    settings.WebProxyType = SwivelSettings.WebProxyTypes.Manual;
                    settings.WebProxy = txtProxy.Text;
                    break;
            }

            settings.UserAgent = txtUserAgent.Text;
            // Rebuilds the headers from the list by splitting each line at the first '=' and
            // trimming both sides. "X-Id = a=b" gives key "X-Id" and value "a=b". Lines with no
            // '=', or with '=' first, are dropped.
            settings.WebHeaders.Clear();
            foreach(string line in listHeaders.Items) {
                int break_at = line.IndexOf('=');
                if (break_at > 0) {
                    string key = line.Substring(0, break_at).Trim();
                    string val = line.Substring(break_at + 1).Trim();
                    settings.WebHeaders.Add(key, val);
                }
            }

            settings.SaveToConfiguration();
            // Only provider-mode saves ask for an ADFS restart when the form closes.
            restartRequired = settings.AuthenticationProviderEnabled;
            settingsChanged = false;
        }

        /// <summary>
        /// Stops the service unless it is already stopped, and waits without a timeout until it
        /// reports Stopped, then starts it again. Start must follow the wait, or it would be issued
        /// while the service is still stopping.
        /// </summary>
        private static void RestartService() {
            // Note that this needs to be elevated to do anything - in the interests of
            // not breaking other software, I haven't updated the manifest, but
            // right-click and "Run as Administrator"
            var adfsService = new System.ServiceProcess.ServiceController(ADFS_SERVICE);
            if (adfsService.Status != System.ServiceProcess.ServiceControllerStatus.Stopped) {
                adfsService.Stop();
                adfsService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped);
            }
            adfsService.Start();
        }

	    /// <summary>
	    /// OK button clicked: close dialog and save settings if changed.
	    /// </summary>
	    /// <param name="sender">Standard</param>
	    /// <param name="e">Standard</param>
	    private void OKClick(object sender, EventArgs e) {
            if (settingsChanged) {
                SaveSettings();
            }
            // Close raises ConfigFormClosing, which can still cancel the close if a restart prompt
            // is answered Cancel.
            Close();
        }

        /// <summary>
        /// Yes saves and closes, No closes without saving, and Cancel returns with the dialog still
        /// open.
        /// </summary>
        private void CancelClick(object sender, EventArgs e) {
            if (settingsChanged) {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Settings changed: save?",
                        "Settings Changed", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
                switch(result) {
                    case System.Windows.Forms.DialogResult.Cancel:
                        return;
                    case System.Windows.Forms.DialogResult.Yes:
                        SaveSettings();
                        break;
                }
            }
            Close();
        }

        /// <summary>
        /// Saves without closing; any restart prompt waits until the form closes.
        /// </summary>
        private void SaveClick(object sender, EventArgs e) {
            if (settingsChanged) {
                SaveSettings();
            }
        }

        private void ViewLogClick(object sender, EventArgs e) {
            var date = logDatePicker.Value;
            // SwivelSettings.LogFile is a format string whose {0} receives the date as yyyy-MM-dd.
            // An existing file is opened with the shell's default handler.
            var filename = string.Format(SwivelSettings.LogFile, date.ToString("yyyy-MM-dd"));
            if (File.Exists(filename)) {
                Process.Start(filename);
            }
            else {
                System.Windows.Forms.MessageBox.Show(string.Format("No log file exists for {0}.", date.ToString("d")),
                        "No Log Found", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void DeleteLogsClick(object sender, EventArgs e) {
            var days = (int) numLogCutoff.Value;
            // With the default 30 days, the cutoff is the date 30 days before today.
            var cutoffDate = DateTime.Today.AddDays(-days);
            var cutoffFile = string.Format(SwivelSettings.LogFile, cutoffDate.ToString("yyyy-MM-dd"));
            var files = Directory.GetFiles(SwivelSettings.DataPath, string.Format("swivel_{0}.log", "*"));
            // Compares whole paths ordinally against the cutoff file's path. Because the date is
            // yyyy-MM-dd, this keeps date order, so the cutoff day and all earlier days are
            // deleted while the next day is kept. This relies on GetFiles and LogFile giving the
            // same directory prefix.
            foreach(var file in files.Where(file => string.CompareOrdinal(file, cutoffFile) <= 0)) {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Rebuilds the URL boxes for the chosen source while inLoad is raised, so their
        /// TextChanged handlers do not cascade. It always ends with ControlValueChanged, which
        /// marks settings dirty only when the user made the change.
        /// </summary>
        private void ImageSourceChanged(object sender, EventArgs e) {
            if (inLoad == 0) {
                inLoad += 1;
                switch(drpImageSource.SelectedIndex) {
                    case 0:
                        var textUrl = (drpSecure.SelectedIndex == 0 ? "http://" : "https://") + txtServer.Text + ":" + txtPort.Text + "/" + txtContext.Text;
                        txtTuringUrl.Text = textUrl + "/SCImage";
                        txtMessageUrl.Text = textUrl + "/DCMessage";
                        txtPinpadUrl.Text = "";
                        txtPushUrl.Text = "";
                        txtPushResponseUrl.Text = "";
                        txtSessionUrl.Text = "";
                        txtTuringUrl.Enabled = false;
                        txtMessageUrl.Enabled = false;
                        txtPinpadUrl.Enabled = false;
                        txtPushUrl.Enabled = false;
                        txtPushResponseUrl.Enabled = false;
                        txtSessionUrl.Enabled = false;
                        lnkVirtDir.Visible = false;
                        txtVirtDir.Visible = false;
                        // Unchecking these raises ImageTypeCheckChanged, which does not test
                        // inLoad and so marks settings changed.
                        chkPinpad.Checked = false;
                        chkPush.Checked = false;
                        break;
                    case 1:
                        if (string.IsNullOrEmpty(localProxyPath)) {
                            localProxyPath = "/";
                        }
                        // For example, a path of "/proxy" gives "/proxy/swivel_image.aspx".
                        txtTuringUrl.Text = localProxyPath + "/swivel_image.aspx";
                        txtMessageUrl.Text = localProxyPath + "/swivel_message.aspx";
                        txtPinpadUrl.Text = localProxyPath + "/swivel_pinpad.aspx";
                        txtPushUrl.Text = localProxyPath + "/swivel_push.aspx";
                        txtPushResponseUrl.Text = localProxyPath + "/swivel_push_response.aspx";
                        txtSessionUrl.Text = localProxyPath + "/swivel_session.aspx";
                        txtTuringUrl.Enabled = false;
                        txtMessageUrl.Enabled = false;
                        txtPinpadUrl.Enabled = false;
                        txtPushUrl.Enabled = false;
                        txtPushResponseUrl.Enabled = false;
                        txtSessionUrl.Enabled = false;
                        lnkVirtDir.Visible = true;
                        lnkVirtDir.Enabled = true;
                        txtVirtDir.Visible = true;
                        txtVirtDir.Text = localProxyPath;
                        break;
                    // Same URLs as Local, but the helper link is disabled for a remote proxy.
                    case 2:
                        if (string.IsNullOrEmpty(localProxyPath)) {
                            localProxyPath = "/";
                        }
                        txtTuringUrl.Text = localProxyPath + "/swivel_image.aspx";
                        txtMessageUrl.Text = localProxyPath + "/swivel_message.aspx";
                        txtPinpadUrl.Text = localProxyPath + "/swivel_pinpad.aspx";
                        txtPushUrl.Text = localProxyPath + "/swivel_push.aspx";
                        txtPushResponseUrl.Text = localProxyPath + "/swivel_push_response.aspx";
                        txtSessionUrl.Text = localProxyPath + "/swivel_session.aspx";
                        txtTuringUrl.Enabled = false;
                        txtMessageUrl.Enabled = false;
                        txtPinpadUrl.Enabled = false;
                        txtPushUrl.Enabled = false;
                        txtPushResponseUrl.Enabled = false;
                        txtSessionUrl.Enabled = false;
                        lnkVirtDir.Visible = true;
                        lnkVirtDir.Enabled = false;
                        txtVirtDir.Visible = true;
                        txtVirtDir.Text = localProxyPath;
                        break;
                    // Manual keeps whatever text is in the URL boxes and makes all of them
                    // editable.
                    default:
                        lnkVirtDir.Visible = false;
                        txtVirtDir.Visible = false;
                        txtTuringUrl.Enabled = true;
                        txtMessageUrl.Enabled = true;
                        txtPinpadUrl.Enabled = true;
                        txtPushUrl.Enabled = true;
                        txtPushResponseUrl.Enabled = true;
                        txtSessionUrl.Enabled = true;
                        chkPinpad.Checked = false;
                        chkPush.Checked = false;
                        break;
                }
                inLoad--;
            }
            ControlValueChanged(sender, e);
        }
        
        private void LocalProxyPathChanged(object sender, EventArgs e) {
            if(inLoad == 0) {
                inLoad++;
                // Shared by txtVirtDir and txtVirtDir2, with the active mode deciding which box is
                // read. Only these five URL boxes are rebuilt; the session URL keeps its text.
                if(settings.AuthenticationProviderEnabled) {
                    localProxyPath = txtVirtDir.Text;
                    txtTuringUrl.Text = localProxyPath + "/swivel_image.aspx";
                    txtMessageUrl.Text = localProxyPath + "/swivel_message.aspx";
                    txtPinpadUrl.Text = localProxyPath + "/swivel_pinpad.aspx";
                    txtPushUrl.Text = localProxyPath + "/swivel_push.aspx";
                    txtPushResponseUrl.Text = localProxyPath + "/swivel_push_response.aspx";
                }
                else {
                    localProxyPath = txtVirtDir2.Text;
                }
                inLoad--;
            }
            ControlValueChanged(sender, e);
        }

        private void SwivelServerChanged(object sender, EventArgs e) {
            // Only the direct source derives its URLs from the server fields, so other sources
            // leave the URL boxes alone.
            if (inLoad == 0 && drpImageSource.SelectedIndex == 0) {
                inLoad += 1;
                var textUrl = (drpSecure.SelectedIndex == 0 ? "http://" : "https://") + txtServer.Text + ":" + txtPort.Text + "/" + txtContext.Text;
                txtTuringUrl.Text = textUrl + "/SCImage";
                txtMessageUrl.Text = textUrl + "/DCMessage";
                inLoad -= 1;
            }
            ControlValueChanged(sender, e);
        }

        /// <summary>
        /// Runs the proxy helper and blocks the UI until it exits. It then rereads configuration
        /// from ConfigLocation and puts the new path into the visible box, whose TextChanged runs
        /// LocalProxyPathChanged with inLoad at zero.
        /// </summary>
        private void VirtDirClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            var filename = System.Windows.Forms.Application.ExecutablePath;
            var lastSlash = filename.LastIndexOf('\\');
            // The helper is placed in this executable's folder; for example,
            // C:\Tools\SwivelConfig.exe gives C:\Tools\SetSwivelProxy.exe. With no backslash in
            // the path, the bare name is used.
            filename = lastSlash >= 0 ? filename.Substring(0, lastSlash + 1) + PROXY_CONFIG_EXE : PROXY_CONFIG_EXE;
            ProcessStartInfo info = new ProcessStartInfo() { FileName = filename };
            Process configProcess = new Process() { StartInfo = info };
            configProcess.Start();
            configProcess.WaitForExit();
            var newSettings = SwivelSettings.SettingsFromLocation(SwivelSettings.ConfigLocation);

            if(settings.AuthenticationProviderEnabled) {
                txtVirtDir.Text = newSettings.LocalProxyPath;
            }
            else {
                txtVirtDir2.Text = newSettings.LocalProxyPath;
            }
        }

        private void ConfigFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // Asked only after a provider-mode save. Cancel keeps the form open, Yes restarts the
            // service, and No closes without a restart.
            if(restartRequired) {
                var response = System.Windows.Forms.MessageBox.Show("The ADFS service must be restarted to apply the changes. Restart now?",
                        "ADFS Restart Required", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                if (response == System.Windows.Forms.DialogResult.Cancel) {
                    e.Cancel = true;
                }
                else if (response == System.Windows.Forms.DialogResult.Yes) {
                    RestartService();
                }
            }
        }

        private void FormLoad(object sender, EventArgs e) {
            // inLoad is set to 1, raised to 2 inside SetValues and lowered back, then forced to 0,
            // so user edits are tracked from here on.
            inLoad = 1;
            SetValues();
            inLoad = 0;

            // set the about-blurb
            var me = Assembly.GetExecutingAssembly();
            StringBuilder about = new StringBuilder();
            object[] descriptions = me.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if(descriptions.Length > 0) {
                about.Append(((AssemblyDescriptionAttribute)descriptions[0]).Description);
            }
            Version v = me.GetName().Version;
            about.Append(", version ");
            about.Append(v);
            object[] copyrights = me.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if(copyrights.Length > 0) {
                about.Append(", ");
                about.Append(((AssemblyCopyrightAttribute) copyrights[0]).Copyright);
            }
            lblAbout.Text = about.ToString();
        }

        private void ProxyTypeSelectedIndexChanged(object sender, EventArgs e) {
            // The proxy server box is usable only for Manual (index 2).
            txtProxy.Enabled = drpProxyType.SelectedIndex == 2;
            ControlValueChanged(sender, e);
        }

        private void AddHeaderMenuItemClick(object sender, EventArgs e) {
            var form = new WebHeaderForm { Header = "" };
            // The dialog's text is stored as is; empty text is ignored. Lines without a usable '='
            // are dropped later by SaveSettings.
            if(form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(form.Header)) {
                listHeaders.Items.Add(form.Header);
                ControlValueChanged(sender, e);
            }
        }

        private void RemoveHeadersMenuItemClick(object sender, EventArgs e) {
            // Copied into a list first, because removing items changes SelectedItems while it is
            // being enumerated. The form is marked changed even if nothing was selected.
            foreach(var item in listHeaders.SelectedItems.Cast<object>().ToList()) {
                listHeaders.Items.Remove(item);
            }
            ControlValueChanged(sender, e);
        }

        private void EditHeaderMenuItemClick(object sender, EventArgs e) {
            // With multi-selection, SelectedIndex is the lowest selected index, so only that item
            // is edited.
            if (listHeaders.SelectedIndex >= 0) {
                var current = listHeaders.Items[listHeaders.SelectedIndex].ToString();
                var form = new WebHeaderForm { Header = current };
                if(form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(form.Header)) {
                    listHeaders.Items[listHeaders.SelectedIndex] = form.Header;
                    ControlValueChanged(sender, e);
                }
            }
        }

        private void ImageTypeCheckChanged(object sender, EventArgs e) {
            // Counts the selected types other than None. For example, Turing plus Message gives 2,
            // which disables and clears auto-show; exactly one type allows it.
            var types = 0;
            if(chkTuring.Checked) { types++; }
            if(chkPinpad.Checked) { types++; }
            if(chkMessage.Checked) { types++; }
            if(chkPush.Checked) { types++; }
            chkAutoShow.Enabled = types == 1;
            if(!chkAutoShow.Enabled) {
                chkAutoShow.Checked = false;
            }
            // The image source stays enabled only while at least one type is selected.
            drpImageSource.Enabled = (types > 0);
            if(chkPinpad.Checked || chkPush.Checked) {
                if(drpImageSource.SelectedIndex != 1 && drpImageSource.SelectedIndex != 2) {
                    // Pinpad and Push need Local or Remote, so any other source switches to Local.
                    // When inLoad is zero, ImageSourceChanged then fills in the proxy URLs.
                    drpImageSource.SelectedIndex = 1; // embedded proxy
                }
            }
            // In manual mode the Turing and Message URL boxes are editable only while their type
            // is checked.
            if (drpImageSource.SelectedIndex == 3) {
                txtTuringUrl.Enabled = chkTuring.Checked;
                txtMessageUrl.Enabled = chkMessage.Checked;
            }

            // Set without checking inLoad, so it also fires while SetValues fills the form;
            // SetValues clears the flag at its end.
            settingsChanged = true;
        }

        private void altServerClick(object sender, EventArgs e) {
            // Used by the Alternate buttons on both tabs. The form receives this settings object,
            // and OK marks settings changed so that the next save persists them.
            var alternate = new AltServerForm(settings);
            if(alternate.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                settingsChanged = true;
            }
        }
    }
}
