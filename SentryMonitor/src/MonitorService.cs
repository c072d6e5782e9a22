using System;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Security.AccessControl;
using System.ServiceProcess;
using com.cydalix.authprovider;

namespace SentryMonitor
{
    /// <summary>
    /// Windows service that answers local programs over a named pipe with the appliance status
    /// word.
    /// </summary>
    public class MonitorService : ServiceBase
    {
        private Logger logger = Logger.DefaultLogger;
        private NamedPipeServerStream pipeServer;
        private Thread serverThread;
        private StreamReader reader;
        private StreamWriter writer;
        private PipeSecurity security;
        private SwivelSettings settings;
        private SwivelMonitor monitor;
        private bool serviceRunning;
        private bool clientConnected;
        private IContainer components;

        public MonitorService()
        {
            this.InitializeComponent();
            this.settings = SwivelSettings.SettingsFromConfiguration;
            this.monitor = SwivelMonitor.GetMonitor(this.settings);
        }

        /// <summary>Start up the service.</summary>
        protected override void OnStart(string[] args)
        {
            this.security = new PipeSecurity();
            // Gives every user read and write access to the pipe, so programs under any account
            // can ask for the status.
            this.security.SetAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));
            this.monitor.Start();
            // Must be set before the thread starts, because both loops in the server thread end
            // once it is false.
            this.serviceRunning = true;
            // A background thread, so a stop while it waits for a client does not keep the
            // process alive.
            this.serverThread = new Thread(this.ServerThreadMethod) { IsBackground = true };
            this.serverThread.Start();
            this.logger.LogInfo("Sentry monitor service started");
        }

        /// <summary>Method for server thread.</summary>
        private void ServerThreadMethod()
        {
            do
            {
                // Named pipe Streams should be created in a using block, this also guarantees that the pipe is disconnected. Disconnection will
                // allow a new connection on next attempt.
                try
                {
                    // Allows one instance in message mode, so clients are served one at a time;
                    // disposing at the end of the block frees the name for the next client.
                    using (this.pipeServer = new NamedPipeServerStream("SentryApplianceMonitor", PipeDirection.InOut, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous, 0, 0, this.security))
                    {
                        this.reader = new StreamReader(this.pipeServer);
                        this.writer = new StreamWriter(this.pipeServer);
                        // Blocks until a client connects; clearing serviceRunning does not
                        // interrupt this wait.
                        this.pipeServer.WaitForConnection();
                        this.logger.LogInfo("Connection request received by monitor service");
                        this.clientConnected = true;
                        do
                        {
                            // The pipe is read about every 100 ms.
                            Thread.Sleep(100);

                            // Caution: in interest of speed this implementation does not enforce any kind of checksum
                            // or other protection against attacks on the pipe service.
                            String message = this.reader.ReadLine();
                            // Empty lines are ignored; null means the client closed its end, which
                            // ends this session.
                            if (!String.IsNullOrEmpty(message))
                            {
                                this.ProcessPipeMessage(message);
                            }
                            else if (message == null)
                            {
                                this.clientConnected = false;
                            }
                        } while (this.clientConnected && this.serviceRunning);
                    }
                }
                catch (IOException e) when (this.clientConnected)
                {
                    // The client went away during its session: its pipe instance is gone, and the
                    // next client is accepted.
                    this.clientConnected = false;
                    this.logger.LogError("Monitor service client connection lost: {0}", e.Message);
                }
                catch (Exception e)
                {
                    // Any other exception leaves the outer loop, so no more clients are accepted
                    // until the service restarts.
                    this.logger.LogError("Exception occurred during monitor service processing: service halted: {0}", e.Message);
                    break;
                }
            } while (this.serviceRunning);
        }

        /// <summary>Process messages received in the named pipe.</summary>
        /// <param name="message"></param>
        private void ProcessPipeMessage(String message)
        {
            this.logger.LogDebug("Monitor service received request " + message);
            // "Disconnect" ends the session; any other text counts as a status request.
            if (message == "Disconnect")
            {
                this.clientConnected = false;
            }
            else
            {
                this.SendSentryStatus();
            }
        }

        /// <summary>Send the Sentry appliance status in the NamedPipe.</summary>
        private void SendSentryStatus()
        {
            if (this.clientConnected)
            {
                String sentryStatus;
                // Both up gives Active, primary only gives Primary, standby only gives Standby,
                // neither gives Fail.
                if (this.monitor.PrimaryActive)
                {
                    sentryStatus = this.monitor.StandbyActive ? "Active" : "Primary";
                }
                else
                {
                    sentryStatus = this.monitor.StandbyActive ? "Standby" : "Fail";
                }
                this.logger.LogDebug("Sending response to client: " + sentryStatus);
                this.writer.WriteLine(sentryStatus);
                // Flush so the reply reaches the client now, not left in the writer's buffer.
                this.writer.Flush();
            }
            else
            {
                this.logger.LogError("Unable to send response: no connection");
            }
        }

        /// <summary>Stop the service.</summary>
        protected override void OnStop()
        {
            try
            {
                // Errors are swallowed so that serviceRunning is still cleared.
                this.monitor.Dispose();
            }
            catch
            {
                // Ignore any exceptions here.
            }
            this.serviceRunning = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Initialise the service.</summary>
        private void InitializeComponent()
        {
            this.ServiceName = "SwivelSentryMonitor";
        }

        #endregion
    }    
}
