/*
 * Tests the settings class, the image-type flags, phrase lookup and the logger. Each test gets a
 * fresh temp folder, created in the constructor and deleted with its contents in Dispose. The
 * tests cover defaults from a missing file, a save and load round trip, flag parsing, the phrase
 * fallback rules, and which log levels reach the file.
 */
using System;
using System.IO;
using System.Net;
using com.cydalix.authprovider;
using Xunit;

namespace Security.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own unique folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "swivel-settings-" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MissingFileGivesDefaultsAndEnglishLocales()
        {
            var settings = SwivelSettings.SettingsFromLocation(Path.Combine(folder, "none.config"));

            Assert.Equal(8080, settings.Port);
            Assert.Equal("sentry", settings.Context);
            Assert.True(settings.Ssl);
            Assert.False(settings.HideOtc);
            Assert.Equal(SwivelSettings.ImageProxyTypes.Local, settings.ImageProxyType);
            Assert.Equal(SwivelImageType.None, settings.LoginImageType);
            Assert.Equal(LoggingLevel.None, settings.LogLevel);
            Assert.Equal(SecurityProtocolType.Tls12, settings.ClientTlsVersion);
            Assert.Equal(SwivelSettings.WebProxyTypes.Automatic, settings.WebProxyType);
            // Language 0 is the fallback, and 0x409 and 0x809 are the Windows locale ids for US
            // and UK English.
            Assert.Equal(new[] { 0, 0x409, 0x809 }, settings.GetLanguages());
            Assert.Equal("CydaLix Authentication", settings.GetPhrase(0x809, SwivelSettings.PAGE_TITLE));
        }

        [Fact]
        public void SavedFileLoadsBackWithTheSameValues()
        {
            var location = Path.Combine(folder, "swivel.config");
            // Nothing exists at this location yet, so the settings start from defaults before they
            // are changed and saved.
            var settings = SwivelSettings.SettingsFromLocation(location);
            settings.Server = "primary.example";
            settings.Port = 8443;
            settings.Secret = "s1";
            settings.Server2 = "standby.example";
            settings.Secret2 = "s2";
            settings.Ssl = false;
            settings.AllowNonSwivelUsers = true;
            settings.HideOtc = true;
            settings.ClientTlsVersion = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            settings.WebProxyType = SwivelSettings.WebProxyTypes.Manual;
            settings.WebProxy = "http://proxy:3128";
            settings.WebHeaders["X-Client"] = "adfs";
            settings.ImageProxyType = SwivelSettings.ImageProxyTypes.Remote;
            // With ImageProxyType set to Remote, the loaded TuringUrl is expected to be this path
            // plus "/swivel_image.aspx".
            settings.LocalProxyPath = "http://proxy.example/swivel";
            settings.LoginImageType = SwivelImageType.Turing.Add(SwivelImageTypeEnum.Push);
            settings.LogLevel = LoggingLevel.Info;
            // The locale is created before SetPhrase gives it text. The other locales are left
            // alone, so 0x409 still gives "Continue" after loading.
            settings.CreateLocale(0x407);
            settings.SetPhrase(0x407, SwivelSettings.CONTINUE_LABEL, "Weiter");
            // SaveSettings reports success as a bool, and the test needs true before it reloads.
            Assert.True(settings.SaveSettings(location));

            var loaded = SwivelSettings.SettingsFromLocation(location);

            Assert.Equal("primary.example", loaded.Server);
            Assert.Equal(8443, loaded.Port);
            Assert.Equal("s1", loaded.Secret);
            Assert.Equal("standby.example", loaded.Server2);
            Assert.Equal("s2", loaded.Secret2);
            Assert.False(loaded.Ssl);
            Assert.True(loaded.AllowNonSwivelUsers);
            Assert.True(loaded.HideOtc);
            Assert.Equal(SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12, loaded.ClientTlsVersion);
            Assert.Equal(SwivelSettings.WebProxyTypes.Manual, loaded.WebProxyType);
            Assert.Equal("http://proxy:3128", loaded.WebProxy);
            Assert.Equal("adfs", loaded.WebHeaders["X-Client"]);
            Assert.Equal(SwivelSettings.ImageProxyTypes.Remote, loaded.ImageProxyType);
            Assert.Equal("http://proxy.example/swivel/swivel_image.aspx", loaded.TuringUrl);
            Assert.Equal(SwivelImageTypeEnum.Turing | SwivelImageTypeEnum.Push, loaded.LoginImageType.Value);
            Assert.Equal(LoggingLevel.Info, loaded.LogLevel);
            Assert.Equal("Weiter", loaded.GetPhrase(0x407, SwivelSettings.CONTINUE_LABEL));
            Assert.Equal("Continue", loaded.GetPhrase(0x409, SwivelSettings.CONTINUE_LABEL));
        }

        [Fact]
        public void ImageTypeParsingAndFlags()
        {
            // Parsing ignores case and accepts comma-separated names with spaces. An unknown name
            // or null gives None.
            Assert.Equal(SwivelImageTypeEnum.Turing | SwivelImageTypeEnum.Push, SwivelImageType.FromString("turing, PUSH").Value);
            Assert.Equal(SwivelImageType.None, SwivelImageType.FromString("unknown"));
            Assert.Equal(SwivelImageType.None, SwivelImageType.FromString(null));

            // Add combines flags. Has checks one flag, while Is and SingleValued need exactly one,
            // so both are false for Pinpad plus Push.
            var mixed = SwivelImageType.Pinpad.Add(SwivelImageTypeEnum.Push);
            Assert.True(mixed.Has(SwivelImageTypeEnum.Pinpad));
            Assert.False(mixed.Has(SwivelImageTypeEnum.Turing));
            Assert.False(mixed.Is(SwivelImageTypeEnum.Pinpad));
            Assert.False(mixed.SingleValued);
            Assert.True(SwivelImageType.Pinpad.SingleValued);
            Assert.True(SwivelImageType.Pinpad.Is(SwivelImageTypeEnum.Pinpad));
        }

        [Fact]
        public void PhraseFallBacks()
        {
            var settings = SwivelSettings.SettingsFromLocation(Path.Combine(folder, "none.config"));
            settings.SetPhrase(0x40c, SwivelSettings.CONTINUE_LABEL, "Continuer");

            // A string language id is parsed as a decimal number: "1036" is 0x40c.
            Assert.Equal("Continuer", settings.GetPhrase("1036", SwivelSettings.CONTINUE_LABEL));
            // A language without the phrase gives the id, not language 0's text.
            Assert.Equal(SwivelSettings.REFRESH, settings.GetPhrase(0x40c, SwivelSettings.REFRESH));
            // An unknown language falls back to language 0.
            Assert.Equal("OTC", settings.GetPhrase(0x411, SwivelSettings.OTC_LABEL));
            // A language id that is not a number gives the id.
            Assert.Equal(SwivelSettings.OTC_LABEL, settings.GetPhrase("en", SwivelSettings.OTC_LABEL));
            // A new locale handed back as it is keeps its text.
            settings.UpdateLanguage(0x407, settings.CreateLocale(0x407));
            Assert.Equal("OTC", settings.GetPhrase(0x407, SwivelSettings.OTC_LABEL));
        }

        [Theory]
        [InlineData(LoggingLevel.None, "")]
        [InlineData(LoggingLevel.Error, "Error")]
        [InlineData(LoggingLevel.Info, "Info,Error")]
        [InlineData(LoggingLevel.Debug, "Debug,Info,Error")]
        public void LoggerWritesTheLevelsItIsSetTo(LoggingLevel level, string expected)
        {
            // The path is a format pattern whose {0} is filled with the current date as
            // yyyy-MM-dd.
            var logger = new Logger(Path.Combine(folder, "log_{0}.log"), level);
            logger.LogDebug("d");
            logger.LogInfo("i");
            logger.LogError("e");

            var file = Path.Combine(folder, string.Format("log_{0}.log", DateTime.Now.ToString("yyyy-MM-dd")));
            // At LoggingLevel.None no file is written, so the lines are empty and the joined text
            // is "".
            var written = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            // The second tab-separated field of each line is the level. The cases show that each
            // level also writes the levels listed after it, in call order.
            Assert.Equal(expected, string.Join(",", Array.ConvertAll(written, line => line.Split('\t')[1])));
        }
    }
}
