using System;
using System.Globalization;
using System.Linq;

namespace com.cydalix.authprovider {
    /// <summary>
    /// Add Locale dialog: picks one of the specific cultures; LocaleId is its LCID.
    /// </summary>
    public partial class LanguageSelectForm : System.Windows.Forms.Form {
        public LanguageSelectForm() {
            InitializeComponent();
            drpLocale.DisplayMember = "DisplayName";
            drpLocale.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(culture => culture.DisplayName).ToArray<object>());
        }

        /// <summary>
        /// The LCID of the chosen locale, or 0 when none is chosen.
        /// </summary>
        public int LocaleId {
            get { return drpLocale.SelectedItem is CultureInfo culture ? culture.LCID : 0; }
        }
    }
}
