using System;
using System.Net.Security;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// Robust class which monitors state of Swivel Sentry servers and allows requests to be directed to the appropriate server
    /// </summary>
    public class SwivelMonitor : IDisposable
    {
        private readonly SwivelSettings settings;
        private readonly ServerMonitor primaryMonitor;
        private readonly ServerMonitor secondaryMonitor;

        private static SwivelMonitor monitor;
        // Guards the shared instance, its reference count and its start across threads.
        private static readonly object sync = new object();
        private readonly CancellationTokenSource source = new CancellationTokenSource();
        private int references;
        private bool started;

        /// <summary>
        /// Factory method for creation of a SwivelMonitor using the specified settings.
        /// </summary>
        /// <param name="settings">server settings to use in determining which server to use</param>
        /// <returns></returns>
        public static SwivelMonitor GetMonitor(SwivelSettings settings)
        {
            lock (sync)
            {
                if (monitor == null)
                {
                    monitor = new SwivelMonitor(settings);
                }
                return monitor.AddRef();
            }
        }

        private SwivelMonitor AddRef()
        {
            ++references;
            return this;
        }

        public void Release()
        {
            lock (sync)
            {
                --references;
                if (references == 0)
                {
                    // A disposed monitor no longer pings, so the next client gets a new one.
                    monitor = null;
                    Dispose();
                }
            }
        }

        private SwivelMonitor(SwivelSettings settings)
        {
            this.settings = settings;
            primaryMonitor = new ServerMonitor(settings, false);
            secondaryMonitor = new ServerMonitor(settings, true);
            references = 0;
            started = false;
            Logger.DefaultLogger.LogDebug("SwivelMonitor initialized");
        }
        
        /// <summary>
        /// Commence monitoring. Uses threadpool threads and async/await to efficiently make the calls to the server
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (!started)
                {
                    var pingTasks = Task.WhenAll(primaryMonitor.CheckActive(), secondaryMonitor.CheckActive());
                    Logger.DefaultLogger.LogDebug("Primary is {0} on first attempt", pingTasks.Result[0] ? "active" : "not active");
                    Logger.DefaultLogger.LogDebug("Standby is {0} on first attempt", pingTasks.Result[1] ? "active" : "not active");
                    primaryMonitor.Start(source.Token);
                    secondaryMonitor.Start(source.Token);
                    started = true;
                    Logger.DefaultLogger.LogDebug("SwivelMonitor started");
                }
            }
        }

        private void Stop()
        {
            source.Cancel();
            Logger.DefaultLogger.LogDebug("SwivelMonitor stopped");
        }

        /// <summary>
        /// Gets whether the secondary server should be used based on the state of the primary and standby servers.
        /// </summary>
        public bool UseStandby
        {
            get
            {
                if (!started)
                {
                    Start();
                }

                Logger.DefaultLogger.LogDebug("Monitor.UseStandby: Primary {0} active", primaryMonitor.IsActive() ? "is" : "is not");
                Logger.DefaultLogger.LogDebug("Monitor.UseStandby: Standby {0} active", secondaryMonitor.IsActive() ? "is" : "is not");
                return !primaryMonitor.IsActive() && secondaryMonitor.IsActive();
            }
        }

        public bool PrimaryActive => primaryMonitor.IsActive();

        public bool StandbyActive => secondaryMonitor.IsActive();

        public void Dispose()
        {
            Stop();
            primaryMonitor.Dispose();
            secondaryMonitor.Dispose();
        }

        private class ServerMonitor : IDisposable
        {
            private readonly SwivelSettings settings;
            private readonly bool useStandby;
            private readonly SwivelAuthClient client;

            private bool? active;

            public TimeSpan Interval { get; set; }
            public CancellationToken Stopping { get; private set; }

            public ServerMonitor(SwivelSettings settings, bool standby)
            {
                this.settings = settings;
                useStandby = standby;
                active = null;
                Interval = TimeSpan.FromSeconds(30);
                client = new SwivelAuthClient(settings, false, useStandby);
            }

            public void Dispose()
            {
                client.Dispose();                
            }

            public bool IsActive() => active.Value;

            /// <summary>
            /// Sends an initial ping to determine if servers are active or not, and returns whether the server used by this instance is active
            /// </summary>
            /// <returns>Whether the server specified for this instance is active.</returns>
            public async Task<bool> CheckActive()
            {
                // Only use a single server if we're not configured for a secondary server.
                if (string.IsNullOrWhiteSpace(settings.Server2))
                {
                    active = !useStandby;
                    return active.Value;
                }

                active = await client.Ping(useStandby);
                return active.Value;
            }

            /// <summary>
            /// Commences monitoring of the server via a ping. Execution is launched on a standard thread pool thread, and does not block the calling thread.
            /// </summary>
            /// <param name="token">Cancellation token for the task.</param>
            /// <returns></returns>
            public async Task Start(CancellationToken token)
            {
                // Only use a single server if we're not configured for a secondary server.
                if (string.IsNullOrWhiteSpace(settings.Server2))
                {
                    active = !useStandby;
                    return;
                }

                Stopping = token;

                try
                {
                    while (true)
                    {
                        active = await client.Ping(useStandby);
                        Logger.DefaultLogger.LogDebug("{0} monitor {1}", useStandby ? "Standby" : "Primary", active.Value ? "Active" : "Not Active");
                        await Task.Delay(Interval, Stopping);
                    }
                }
                catch (TaskCanceledException)
                {
                    Logger.DefaultLogger.LogDebug("Monitor stopped");
                }
            }
        }
    }
}
