using System;

namespace com.cydalix.authprovider {
    /// <summary>
    /// Add or edit one web header. Header is the "Name = Value" line that the header list shows.
    /// </summary>
    public partial class WebHeaderForm : System.Windows.Forms.Form {
        public WebHeaderForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Empty while no name is given. Setting it splits the line at its first '='.
        /// </summary>
        public string Header {
            get {
                return string.IsNullOrWhiteSpace(txtName.Text) ? "" : txtName.Text.Trim() + " = " + txtValue.Text.Trim();
            }
            set {
                var line = value ?? "";
                var break_at = line.IndexOf('=');
                txtName.Text = (break_at >= 0 ? line.Substring(0, break_at) : line).Trim();
                txtValue.Text = break_at >= 0 ? line.Substring(break_at + 1).Trim() : "";
            }
        }
    }
}
