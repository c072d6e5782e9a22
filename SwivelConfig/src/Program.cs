using System;

namespace com.cydalix.authprovider {
    static class Program {
        /// <summary>
        /// Entry point: runs the configuration form.
        /// </summary>
        [STAThread]
        static void Main() {
            System.Windows.Forms.Application.Run(new ConfigForm());
        }
    }
}
