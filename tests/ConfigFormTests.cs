/*
 * Tests the configuration form by reading and setting its private controls through reflection,
 * after writing a chosen swivel.config with ConfigFile so that the new form loads it. Each test
 * either checks that the loaded values appear in the controls, or changes controls, clicks Save
 * and reads the file back with ConfigFile.Read. Dialogs opened by a click are filled through a
 * Windows Forms timer that is armed before the click, finds the visible dialog and presses its OK
 * button. Dispose closes the form and then restores the earlier config file.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using com.cydalix.authprovider;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The configuration tool's form as Program.Main creates it, on the display that xvfb-run gives.
    /// </summary>
    public class ConfigFormTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs when the test class is created, so the old file content is
        /// captured before Open overwrites it.
        /// </summary>
        private readonly ConfigFile config = new ConfigFile();
        private ConfigForm form;

        public void Dispose()
        {
            form?.Dispose();
            config.Dispose();
        }

        private static SwivelSettings Defaults()
        {
            var settings = ServerFixture.Settings(8080);
            settings.Server = "sentry.example";
            return settings;
        }

        private void Open(SwivelSettings settings)
        {
            // Write also clears the cached settings, so the new form reads this file and not
            // settings loaded earlier in the process.
            config.Write(settings);
            form = new ConfigForm();
            form.Show();
            // DoEvents handles the pending messages from Show, so the load handlers have filled
            // the controls before the test reads them.
            Application.DoEvents();
        }

        private T Get<T>(string name)
        {
            // A field name that does not exist makes GetField return null, and GetValue then
            // throws, so a renamed control fails the test at the lookup.
            return (T)typeof(ConfigForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void ShowTab(string name)
        {
            Get<TabControl>("tabControl").SelectedTab = Get<TabPage>(name);
            Application.DoEvents();
        }

        /// <summary>Fills the dialog of type T once the next action opens it.</summary>
        private static void OnDialog<T>(Action<T> fill) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while any dialog
            // the click opens is running its message loop. It checks every 50 ms and stops itself
            // before filling the dialog, so it fills only one dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The Visible check skips forms of type T that exist but are not yet shown.
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(open => open.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    fill(dialog);
                }
            };
            timer.Start();
        }

        private static TControl Find<TControl>(Form dialog, string name) where TControl : Control
        {
            // Find searches child controls recursively; index 0 throws when no control has that
            // name.
            return (TControl)dialog.Controls.Find(name, true)[0];
        }

        [Fact]
        public void LoadShowsTheFilesValues()
        {
            var settings = Defaults();
            settings.Port = 8443;
            settings.HideOtc = true;
            settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Remote;
            settings.LocalProxyPath = "http://proxy.example";
            settings.LoginImageType = SwivelImageType.Turing.Add(SwivelImageTypeEnum.Pinpad);
            settings.LogLevel = LoggingLevel.Info;
            settings.ClientTlsVersion = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            settings.WebProxyType = SwivelSettings.WebProxyTypes.Manual;
            settings.WebProxy = "http://webproxy:3128";
            settings.WebHeaders["X-A"] = "b";
            settings.CreateLocale(0x407);
            Open(settings);

            Assert.Equal("sentry.example", Get<TextBox>("txtServer").Text);
            Assert.Equal("8443", Get<TextBox>("txtPort").Text);
            Assert.Equal(0, Get<ComboBox>("drpSecure").SelectedIndex);
            Assert.True(Get<CheckBox>("chkHideOtc").Checked);
            Assert.Equal(2, Get<ComboBox>("drpImageSource").SelectedIndex);
            Assert.Equal("http://proxy.example", Get<TextBox>("txtVirtDir").Text);
            Assert.Equal("http://proxy.example/swivel_pinpad.aspx", Get<TextBox>("txtPinpadUrl").Text);
            Assert.True(Get<CheckBox>("chkTuring").Checked && Get<CheckBox>("chkPinpad").Checked);
            Assert.False(Get<CheckBox>("chkMessage").Checked);
            // LoggingLevel.Info shows as index 2; in the save test, index 3 is saved as Debug.
            Assert.Equal(2, Get<ComboBox>("drpLogLevel").SelectedIndex);
            Assert.True(Get<CheckBox>("chkTls11").Checked && Get<CheckBox>("chkTls12").Checked);
            Assert.False(Get<CheckBox>("chkTls").Checked);
            Assert.Equal(2, Get<ComboBox>("drpProxyType").SelectedIndex);
            Assert.Equal("http://webproxy:3128", Get<TextBox>("txtProxy").Text);
            // Each header is listed as 'name = value'.
            Assert.Equal(new object[] { "X-A = b" }, Get<ListBox>("listHeaders").Items.Cast<object>());
            Assert.Contains(0x407, Get<ComboBox>("drpLanguages").Items.Cast<object>());
            // Back from another locale to the default entry shows the default language again.
            Get<ComboBox>("drpLanguages").SelectedItem = 0x407;
            Assert.Equal(0x407, Get<int>("currentLcid"));
            Get<ComboBox>("drpLanguages").SelectedIndex = 0;
            Assert.Equal(0, Get<int>("currentLcid"));
            // With these settings the proxy tab is removed; the proxy-mode test shows the
            // opposite.
            Assert.DoesNotContain(Get<TabPage>("tabProxy"), Get<TabControl>("tabControl").TabPages.Cast<TabPage>());
        }

        [Fact]
        public void SaveWritesTheControlsBack()
        {
            var settings = Defaults();
            settings.LoginImageType = SwivelImageType.Turing;
            Open(settings);

            Get<TextBox>("txtServer").Text = "other.example";
            Get<TextBox>("txtPort").Text = "9443";
            Get<CheckBox>("chkHideOtc").Checked = true;
            Get<CheckBox>("chkMessage").Checked = true;
            Get<ComboBox>("drpImageSource").SelectedIndex = 0;
            Get<ComboBox>("drpLogLevel").SelectedIndex = 3;
            Get<CheckBox>("chkTls").Checked = true;
            Get<ComboBox>("drpProxyType").SelectedIndex = 0;
            ShowTab("tabLanguages");
            var grid = Get<DataGridView>("gridPhrases");
            // Rows are keyed by phrase name in column 0; editing column 1 changes the phrase for
            // locale 0, which GetPhrase(0, ...) reads back after saving.
            grid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells[0].Value == SwivelSettings.CONTINUE_LABEL).Cells[1].Value = "Go on";
            Get<Button>("btnSave").PerformClick();

            var saved = ConfigFile.Read();
            Assert.Equal("other.example", saved.Server);
            Assert.Equal(9443, saved.Port);
            Assert.True(saved.HideOtc);
            // Ticking chkMessage adds Message to the loaded Turing type, so the saved flags hold
            // both.
            Assert.Equal(SwivelImageTypeEnum.Turing | SwivelImageTypeEnum.Message, saved.LoginImageType.Value);
            Assert.Equal(SwivelSettings.ImageProxyTypes.Direct, saved.ImageProxyType);
            Assert.Equal(LoggingLevel.Debug, saved.LogLevel);
            Assert.Equal(SecurityProtocolType.Tls | SecurityProtocolType.Tls12, saved.ClientTlsVersion);
            Assert.Equal(SwivelSettings.WebProxyTypes.None, saved.WebProxyType);
            Assert.Equal("Go on", saved.GetPhrase(0, SwivelSettings.CONTINUE_LABEL));
        }

        [Fact]
        public void DialogResultsReachTheSettings()
        {
            Open(Defaults());

            OnDialog<AltServerForm>(dialog =>
            {
                Find<ComboBox>(dialog, "drpSecure").SelectedIndex = 1;
                Find<TextBox>(dialog, "txtServer").Text = "standby.example";
                Find<TextBox>(dialog, "txtPort").Text = "8444";
                Find<TextBox>(dialog, "txtSecret").Text = "standby-secret";
                Find<TextBox>(dialog, "txtConfirmSecret").Text = "standby-secret";
                // drpSecure index 1 is saved as Ssl2 true; the secret is typed in both boxes.
                Find<Button>(dialog, "btnOK").PerformClick();
            });
            Get<Button>("btnAltServer").PerformClick();

            ShowTab("tabLanguages");
            OnDialog<LanguageSelectForm>(dialog =>
            {
                var locales = Find<ComboBox>(dialog, "drpLocale");
                // The list holds CultureInfo items and is searched by LCID; the saved title for
                // 0x407 equals the default title, so a new locale starts from the default phrases.
                locales.SelectedItem = locales.Items.Cast<System.Globalization.CultureInfo>().First(culture => culture.LCID == 0x407);
                Find<Button>(dialog, "btnOK").PerformClick();
            });
            Get<Button>("btnAddLocale").PerformClick();

            var headers = Get<ListBox>("listHeaders");
            OnDialog<WebHeaderForm>(dialog =>
            {
                dialog.Header = "X-Client = adfs";
                Find<Button>(dialog, "btnOK").PerformClick();
            });
            Get<ToolStripMenuItem>("addHeaderToolStripMenuItem").PerformClick();
            OnDialog<WebHeaderForm>(dialog =>
            {
                dialog.Header = "X-Gone = 1";
                Find<Button>(dialog, "btnOK").PerformClick();
            });
            Get<ToolStripMenuItem>("addHeaderToolStripMenuItem").PerformClick();
            // Edit works on the selected header, here the first one added; 'X-Client=other'
            // without spaces is still saved as name X-Client with value other.
            headers.SelectedIndex = 0;
            OnDialog<WebHeaderForm>(dialog =>
            {
                Assert.Equal("X-Client = adfs", dialog.Header);
                dialog.Header = "X-Client=other";
                Find<Button>(dialog, "btnOK").PerformClick();
            });
            Get<ToolStripMenuItem>("editToolStripMenuItem").PerformClick();
            headers.ClearSelected();
            // The selection is cleared first, so only X-Gone is removed and one header remains
            // after saving.
            headers.SelectedIndex = 1;
            Get<ToolStripMenuItem>("removeHeadersToolStripMenuItem").PerformClick();
            Get<Button>("btnSave").PerformClick();

            var saved = ConfigFile.Read();
            Assert.Equal("standby.example", saved.Server2);
            Assert.Equal(8444, saved.Port2);
            Assert.Equal("standby-secret", saved.Secret2);
            Assert.True(saved.Ssl2);
            Assert.Equal("CydaLix Authentication", saved.GetPhrase(0x407, SwivelSettings.PAGE_TITLE));
            Assert.Equal("other", Assert.Single(saved.WebHeaders, header => header.Key == "X-Client").Value);
            Assert.Single(saved.WebHeaders);
        }

        [Fact]
        public void ProxyModeShowsAndSavesTheProxyTab()
        {
            var settings = Defaults();
            // With the provider disabled the form is in proxy mode: of the three tabs only the
            // proxy tab is present, and the server name appears in txtServer2.
            settings.AuthenticationProviderEnabled = false;
            settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Direct;
            settings.LocalProxyPath = "http://127.0.0.1:8090";
            Open(settings);

            var tabs = Get<TabControl>("tabControl").TabPages.Cast<TabPage>().ToList();
            Assert.Contains(Get<TabPage>("tabProxy"), tabs);
            Assert.DoesNotContain(Get<TabPage>("tabSettings"), tabs);
            Assert.DoesNotContain(Get<TabPage>("tabLanguages"), tabs);
            Assert.Equal("sentry.example", Get<TextBox>("txtServer2").Text);

            Get<TextBox>("txtAdfsUrl").Text = "adfs.example";
            Get<CheckBox>("chkSelfSigned2").Checked = true;
            Get<Button>("btnSave").PerformClick();

            var saved = ConfigFile.Read();
            Assert.Equal("sentry.example", saved.Server);
            Assert.Equal("https://adfs.example", saved.AdfsUrl);
            Assert.True(saved.AcceptSelfSigned);
            Assert.Equal(SwivelSettings.ImageProxyTypes.Local, saved.ImageProxyType);
            Assert.Equal("http://127.0.0.1:8090", saved.LocalProxyPath);
        }
    }
}
