/*
 * Runs a primary and a standby SentryServer.Server, each on its own free loopback port, with
 * different secrets and the same user table. ProxyFixture derives from this class. The assembly
 * attributes turn off parallel runs and install HostsLastOrderer, named by type and assembly.
 * Settings builds matching client settings, and CodeFor computes the code a user would type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using com.cydalix.authprovider;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Security.Tests.HostsLastOrderer", "SecurityTests")]

namespace Security.Tests
{
    /// <summary>
    /// A primary and a standby authentication server stand-in on loopback ports of their own.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string PrimarySecret = "primary-secret";
        public const string StandbySecret = "standby-secret";
        /// <summary>
        /// Maps each user name to a PIN. Both servers share this table.
        /// </summary>
        public static readonly Dictionary<string, string> Users = new Dictionary<string, string> { ["alice"] = "1234", ["bob"] = "9070" };

        /// <summary>
        /// Property initializers run before the constructor body, so both ports are set before the
        /// servers are created.
        /// </summary>
        public int PrimaryPort { get; } = FreePort();
        public int StandbyPort { get; } = FreePort();
        private readonly SentryServer.Server primary;
        private readonly SentryServer.Server standby;

        public ServerFixture()
        {
            primary = new SentryServer.Server(PrimaryPort, PrimarySecret, Users);
            standby = new SentryServer.Server(StandbyPort, StandbySecret, Users);
            primary.Start();
            standby.Start();
        }

        public virtual void Dispose()
        {
            primary.Dispose();
            standby.Dispose();
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system pick a free loopback port. The listener is stopped
            // again so a server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Settings for the two servers, as a missing swivel.config gives them otherwise.</summary>
        public static SwivelSettings Settings(int primaryPort, int standbyPort = 0)
        {
            // A fresh random path that does not exist gives default settings and leaves every real
            // swivel.config unread.
            var settings = SwivelSettings.SettingsFromLocation(Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N")));
            settings.Server = "127.0.0.1";
            settings.Port = primaryPort;
            settings.Ssl = false;
            settings.Secret = PrimarySecret;
            // A standbyPort of 0, the default, leaves all four standby settings at their defaults.
            if (standbyPort != 0)
            {
                settings.Server2 = "127.0.0.1";
                settings.Port2 = standbyPort;
                settings.Ssl2 = false;
                settings.Secret2 = StandbySecret;
            }
            // The default is Automatic, as SettingsTests shows, and it is set to None here.
            settings.WebProxyType = SwivelSettings.WebProxyTypes.None;
            return settings;
        }

        /// <summary>What a user types for their PIN against a session's security string.</summary>
        public static string CodeFor(string pin, string securityString)
        {
            var code = "";
            foreach (var digit in pin)
            {
                // The digit d picks index (d+9)%10, so 1 maps to index 0 and 0 to index 9. For
                // example, with the string "5820413796" the PIN "1234" gives "5820".
                code += securityString[(digit - '0' + 9) % 10];
            }
            return code;
        }
    }
}
