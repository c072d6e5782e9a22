// Stand-in for SetSwivelProxy.exe, which on Windows sets up the proxy pages' folder in IIS and saves
// their URL. Here the pages are served by stubs/proxy/start.sh, so it only asks for the proxy's
// base URL and saves it as LocalProxyPath in swivel.config through SwivelSettings.
using com.cydalix.authprovider;
using Microsoft.VisualBasic;

namespace SetSwivelProxy
{
    public static class Program
    {
        public static void Main()
        {
            var settings = SwivelSettings.SettingsFromConfiguration;
            var url = Interaction.InputBox("Base URL of the proxy pages:", "Set Proxy", settings.LocalProxyPath);
            if (!string.IsNullOrEmpty(url))
            {
                settings.LocalProxyPath = url;
                settings.SaveToConfiguration();
            }
        }
    }
}
