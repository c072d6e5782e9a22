/*
 * Entry point that gives one MonitorService instance to the Windows service control manager to
 * run.
 */
using System.ServiceProcess;

namespace SentryMonitor
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new MonitorService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
