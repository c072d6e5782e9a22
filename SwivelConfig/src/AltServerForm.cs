using System;

namespace com.cydalix.authprovider {
    /// <summary>
    /// Edits the standby server (Server2, Port2, Context2, Secret2 and Ssl2) of the settings it is
    /// given, and writes them back on OK. As on the main form, an invalid port or mismatched
    /// secrets only shows a message and keeps the old value, and an empty secret keeps the current
    /// one.
    /// </summary>
    public partial class AltServerForm : System.Windows.Forms.Form {
        private readonly SwivelSettings settings;

        public AltServerForm(SwivelSettings settings) {
            InitializeComponent();
            this.settings = settings;
            drpSecure.SelectedIndex = settings.Ssl2 ? 1 : 0;
            txtServer.Text = settings.Server2;
            txtPort.Text = settings.Port2.ToString(System.Globalization.CultureInfo.InvariantCulture);
            txtContext.Text = settings.Context2;
            txtSecret.Text = settings.Secret2;
            txtConfirmSecret.Text = settings.Secret2;
        }

        private void OKClick(object sender, EventArgs e) {
            settings.Ssl2 = drpSecure.SelectedIndex == 1;
            settings.Server2 = txtServer.Text;
            int port;
            if (Int32.TryParse(txtPort.Text, out port)) {
                settings.Port2 = port;
            }
            else {
                System.Windows.Forms.MessageBox.Show("Invalid port value: \"" + txtPort.Text + "\". Value not changed",
                        "Validation error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            settings.Context2 = txtContext.Text;
            if (!string.IsNullOrEmpty(txtSecret.Text)) {
                if (string.CompareOrdinal(txtSecret.Text, txtConfirmSecret.Text) != 0) {
                    System.Windows.Forms.MessageBox.Show("Secrets do not match: not changed",
                            "Secret mismatch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else {
                    settings.Secret2 = txtSecret.Text;
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
    }
}
