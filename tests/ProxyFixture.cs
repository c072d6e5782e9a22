using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Linq;
using System.Threading;
using com.cydalix.authprovider;
using Xunit;
using Xunit.Abstractions;

namespace Security.Tests
{
    [CollectionDefinition("hosts")]
    public class HostsCollection : ICollectionFixture<ProxyFixture>
    {
    }

    /// <summary>
    /// Runs the "hosts" collection last: its presentations keep the shared SwivelMonitor (made from
    /// swivel.config) referenced, which the client tests must not meet.
    /// </summary>
    public class HostsLastOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            // OrderBy on a bool puts false before true and is stable, so collections whose name
            // contains "hosts" go last and the rest keep their order.
            return collections.OrderBy(collection => collection.DisplayName.Contains("hosts"));
        }
    }

    /// <summary>
    /// The two server stand-ins, a swivel.config pointing at them, and the proxy pages served by
    /// stubs/proxy/start.sh (nginx and fastcgi-mono-server4) on loopback ports of their own.
    /// </summary>
    public class ProxyFixture : ServerFixture
    {
        /// <summary>
        /// ImagePagesReturnTheServersImage expects the proxy pages to send this value back as
        /// Access-Control-Allow-Origin.
        /// </summary>
        public const string AdfsUrl = "http://127.0.0.1:8443";
        public string ProxyUrl { get; }
        private readonly Process host;
        private readonly ConfigFile config = new ConfigFile();

        public ProxyFixture()
        {
            var settings = Settings(PrimaryPort, StandbyPort);
            settings.AdfsUrl = AdfsUrl;
            // The proxy's port is chosen here so that it can go into the config, and start.sh
            // later reads it back from ProxyUrl.
            settings.LocalProxyPath = ProxyUrl = "http://127.0.0.1:" + FreePort();
            settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Local;
            // The config is written before the proxy starts, so it already exists when the pages
            // first run.
            config.Write(settings);

            // setsid makes the script the leader of a new process group whose id is its pid, and
            // Dispose signals that whole group. The script gets its path, the proxy port and a
            // second free port.
            host = Process.Start(new ProcessStartInfo("setsid", string.Format("{0} {1} {2}",
                Path.Combine(RepositoryRoot, "stubs", "proxy", "start.sh"), new Uri(ProxyUrl).Port, FreePort())) { UseShellExecute = false });
            // Up to 121 attempts are made, 500 ms apart. On the attempt where tries is 120 the
            // filter is false, so the WebException escapes and the fixture fails to construct.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    new WebClient().DownloadString(ProxyUrl + "/swivel_session.aspx");
                    break;
                }
                catch (WebException) when (tries < 120)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public override void Dispose()
        {
            // The negative id targets the process group, and waiting for kill to exit means the
            // signal has been sent before the config is removed.
            Process.Start("kill", "-TERM -- -" + host.Id).WaitForExit();
            config.Dispose();
            base.Dispose();
        }

        public static string RepositoryRoot
        {
            get
            {
                var folder = AppDomain.CurrentDomain.BaseDirectory;
                // The loop climbs from the test binaries' folder to the first ancestor that holds
                // Security.slnx. TrimEnd removes a trailing slash so that GetDirectoryName really
                // moves up a level.
                while (!File.Exists(Path.Combine(folder, "Security.slnx")))
                {
                    folder = Path.GetDirectoryName(folder.TrimEnd('/'));
                }
                return folder;
            }
        }

        public HttpWebResponse Get(string pathAndQuery)
        {
            return (HttpWebResponse)WebRequest.Create(ProxyUrl + pathAndQuery).GetResponse();
        }

        public string GetText(string pathAndQuery)
        {
            return new WebClient().DownloadString(ProxyUrl + pathAndQuery);
        }

        public static Bitmap GetImage(string url)
        {
            return new Bitmap(new MemoryStream(new WebClient().DownloadData(url)));
        }

        /// <summary>
        /// The expected image is copied into a Bitmap so any Image can be read with GetPixel. Sizes
        /// are checked first so the loops stay inside actual's bounds.
        /// </summary>
        public static void AssertSameImage(Image expected, Bitmap actual)
        {
            var bitmap = new Bitmap(expected);
            Assert.Equal(bitmap.Size, actual.Size);
            for (var x = 0; x < bitmap.Width; x++)
            {
                for (var y = 0; y < bitmap.Height; y++)
                {
                    Assert.Equal(bitmap.GetPixel(x, y), actual.GetPixel(x, y));
                }
            }
        }
    }
}
