/*
 * Registers the monitor service with Windows, under the LocalService account and with a display
 * name and description, when an install tool runs the assembly's installers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SentryMonitor
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller MonitorServiceProcessInstaller;
        private ServiceInstaller MonitorServiceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// ServiceName must stay equal to the name MonitorService sets for itself, or the installed
        /// service will not match the running one.
        /// </summary>
        private void InitializeComponent()
        {
            MonitorServiceProcessInstaller = new ServiceProcessInstaller();
            MonitorServiceInstaller = new ServiceInstaller();
            MonitorServiceProcessInstaller.Account = ServiceAccount.LocalService;
            MonitorServiceProcessInstaller.Password = null;
            MonitorServiceProcessInstaller.Username = null;
            MonitorServiceInstaller.Description = "Monitor connectivity to Sentry Appliances";
            MonitorServiceInstaller.DisplayName = "Sentry Monitor Service";
            MonitorServiceInstaller.ServiceName = "SwivelSentryMonitor";
            Installers.AddRange(new Installer[] { MonitorServiceProcessInstaller, MonitorServiceInstaller });
        }

        #endregion
    }
}
