using System;
using System.IO;
using System.Reflection;
using com.cydalix.authprovider;

namespace Security.Tests
{
    /// <summary>
    /// Writes swivel.config in the data folder for the programs under test and puts back what was
    /// there before. The settings that a process loaded from it are cached, so writing drops that
    /// cache.
    /// </summary>
    public class ConfigFile : IDisposable
    {
        private readonly string saved = File.Exists(SwivelSettings.ConfigLocation) ? File.ReadAllText(SwivelSettings.ConfigLocation) : null;

        public void Write(SwivelSettings settings)
        {
            settings.SaveSettings(SwivelSettings.ConfigLocation);
            typeof(SwivelSettings).GetField("configSettings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public static SwivelSettings Read()
        {
            return SwivelSettings.SettingsFromLocation(SwivelSettings.ConfigLocation);
        }

        public void Dispose()
        {
            if (saved != null)
            {
                File.WriteAllText(SwivelSettings.ConfigLocation, saved);
            }
            else
            {
                File.Delete(SwivelSettings.ConfigLocation);
            }
        }
    }
}
