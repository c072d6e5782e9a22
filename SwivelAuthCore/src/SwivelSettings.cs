/*
 * Holds the authentication provider's settings and reads them from, and writes them to, an XML
 * file in the common application data folder. LoadSettings parses the appSettings "add" entries
 * into typed properties through SettingsFromXml, and each Languages/Language element into a phrase
 * dictionary keyed by locale id. SaveSettings goes the other way: SettingsToXml turns the
 * properties back into key/value strings, and WriteSettings places them as "add" elements. The
 * static SettingsFromConfiguration keeps one loaded instance for the process. The image, message
 * and push URL accessors build their result from ImageProxyType, the server fields and
 * LocalProxyPath. They return the stored URL only in Manual mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// Instances can only be created through EmptySettings or SettingsFromLocation, because the
    /// constructor is private.
    /// </summary>
    public class SwivelSettings
    {
        public const string PROVIDER_FRIENDLY_NAME = "Friendly Name";
        public const string PROVIDER_DESCRIPTION = "Description";
        public const string PAGE_TITLE = "Page Title";

        /// <summary>
        /// Every phrase key a language is expected to hold. LoadSettings uses this list to fill any
        /// key a Language element leaves out, and GetPhraseIds exposes it.
        /// </summary>
        private static readonly string[] PHRASE_IDS = { "Friendly Name", "Description", "Page Title", "Otc", "Continue", "Unknown User", "Refresh", "Clear",
            "Login Type", "None", "Turing", "PinPad", "Message", "One Touch", "Waiting for One Touch" };

        public const string OTC_LABEL = "Otc";
        public const string LOGIN_TYPE_LABEL = "Login Type";
        public const string CONTINUE_LABEL = "Continue";
        public const string AUTH_NOT_REQUIRED = "Unknown User";
        public const string REFRESH = "Refresh";
        public const string CLEAR = "Clear";

        /// <summary>
        /// LogFile joins this name to DataPath without formatting it, so the path it returns still
        /// contains the {0} placeholder.
        /// </summary>
        public const string LOG_FILE = "swivel_{0}.log";

        public const string NONE_OPTION = "None";
        public const string TURING_OPTION = "Turing";
        public const string PINPAD_OPTION = "PinPad";
        public const string MESSAGE_OPTION = "Message";
        public const string ONE_TOUCH_OPTION = "One Touch";
        public const string ONE_TOUCH_WAITING = "Waiting for One Touch";

        //Xml
        private const string ROOT_ELEM = "Configuration";
        /// <summary>
        /// Names of the XML elements and attributes: appSettings holds the "add" entries, and
        /// Languages holds Language elements that are told apart by their lcid attribute.
        /// </summary>
        private const string APP_SETTINGS = "appSettings";
        private const string LANG_SETTINGS = "Languages";
        private const string SINGLE_LANGUAGE = "Language";
        private const string LANG_ID = "lcid";

        /// <summary>
        /// Keys for the primary server. GetServletAddress uses these values when standby is false.
        /// </summary>
        private const string SERVER = "Server";
        private const string PORT = "Port";
        private const string CONTEXT = "Context";
        private const string SECRET = "Secret";
        private const string SSL = "Secure";

        /// <summary>
        /// Keys for the standby server, used by GetServletAddress and the Get*Url(true) overloads.
        /// </summary>
        private const string SERVER2 = "Server2";
        private const string PORT2 = "Port2";
        private const string CONTEXT2 = "Context2";
        private const string SECRET2 = "Secret2";
        private const string SSL2 = "Secure2";

        private const string IGNORE_CERT_ERRORS = "AcceptSelfSigned";
        private const string ALLOW_NON_SWIVEL_USERS = "AllowNonSwivelUsers";
        private const string IGNORE_DOMAIN_PREFIX = "IgnoreDomainPrefix";
        private const string IGNORE_DOMAIN_SUFFIX = "IgnoreDomainSuffix";
        private const string HIDE_OTC = "HideOtc";
        private const string IMAGE_TYPE = "ImageType";
        private const string TURING_URL = "TuringUrl";
        private const string PINPAD_URL = "PinpadUrl";
        private const string MESSAGE_URL = "MessageUrl";
        private const string PUSH_URL = "PushUrl";
        private const string SESSION_START_URL = "SessionStartUrl";
        private const string PUSH_RESPONSE_URL = "PushResponseUrl";
        private const string ADFS_URL = "ADFSURL";
        private const string AUTO_SHOW_IMAGE = "AutoShowImage";
        private const string IMAGE_PROXY_TYPE = "ImageProxyType";
        private const string LOCAL_PROXY_PATH = "LocalProxyPath";
        private const string LOGGING_LEVEL = "LoggingLevel";
        private const string AUTH_PROVIDER_ENABLED = "AuthenticationProviderEnabled";
        private const string PROXY_ENABLED = "ProxyEnabled";
        private const string PINSAFE_CLIENT_TLS_VERSION = "ClientTLSVersion";

        /// <summary>
        /// Every appSettings key that begins with WEB_HEADER becomes one entry in WebHeaders, with
        /// the prefix removed from the key.
        /// </summary>
        public const string WEB_PROXY_TYPE = "WebProxyType";
        public const string WEB_PROXY = "WebProxy";
        public const string USER_AGENT = "UserAgent";
        public const string WEB_HEADER = "WebHeader_";

        /// <summary>
        /// These folder names start with a backslash because DataPath and SwivelPath join them
        /// straight onto the CommonApplicationData path.
        /// </summary>
        private const string SWIVEL_FOLDER = "\\CydaLix";
        private const string CONFIG_FOLDER = "\\CydaLix\\Swivel ADFS Authentication Provider";
        public const string CONFIG_FILE = "swivel.config";

        /// <summary>
        /// Paths of the servlets on the server, used when ImageProxyType is Direct.
        /// GetServletAddress removes the leading slash before it joins them to the context.
        /// </summary>
        public const string DIRECT_TURING_PATH = "/SCImage";
        public const string DIRECT_PINPAD_PATH = "/SCPinPad";
        public const string DIRECT_MESSAGE_PATH = "/DCMessage";
        public const string DIRECT_PUSH_PATH = "/TCImageCall";
        public const string DIRECT_PUSH_RESPONSE_PATH = "/GETOtc";

        /// <summary>
        /// Proxy pages that are appended to LocalProxyPath when ImageProxyType is Local or Remote.
        /// </summary>
        public const string PROXY_TURING_PATH = "/swivel_image.aspx";
        public const string PROXY_PINPAD_PATH = "/swivel_pinpad.aspx";
        public const string PROXY_SESSION_PATH = "/swivel_session.aspx";
        public const string PROXY_MESSAGE_PATH = "/swivel_message.aspx";
        public const string PROXY_PUSH_PATH = "/swivel_push.aspx";
        public const string PROXY_PUSH_RESPONSE_PATH = "/swivel_push_response.aspx";

        private const string JAVASCRIPT_PATH = "/SwivelScript.js";
        private const string STYLESHEET_PATH = "/SwivelStyle.css";

        /// <summary>
        /// The instance that SettingsFromConfiguration caches. It stays null until a load succeeds.
        /// </summary>
        private static SwivelSettings configSettings = null;

        /// <summary>
        /// Phrase dictionaries keyed by locale id. Key 0 is the default language: GetPhrase falls
        /// back to it for an unknown locale, and CreateLocale copies it.
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, string>> languages = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// Values set through the URL property setters. The getters return them only when
        /// ImageProxyType is Manual.
        /// </summary>
        private string turingUrl;
        private string pinpadUrl;
        private string messageUrl;
        private string oneTouchUrl;
        private string oneTouchResponseUrl;
        private string sessionStartUrl;

        /// <summary>
        /// Chooses how the URL getters build addresses. Direct points at the servlets on the
        /// server, Local and Remote point at the pages under LocalProxyPath, and Manual uses the
        /// stored URLs.
        /// </summary>
        public enum ImageProxyTypes
        {
            Direct, Local, Remote, Manual
        }

        public enum WebProxyTypes
        {
            None, Automatic, Manual
        }

        /// <summary>
        /// True only after SettingsFromConfiguration has loaded settings successfully. A failed
        /// load leaves this false.
        /// </summary>
        public static bool Configured
        {
            get { return configSettings != null; }
        }

        /// <summary>
        /// Loads lazily from ConfigLocation. When the load fails the result is null and nothing is
        /// cached, so the next access tries to read the file again.
        /// </summary>
        public static SwivelSettings SettingsFromConfiguration
        {
            get { return configSettings ?? (configSettings = SettingsFromLocation(ConfigLocation)); }
        }

        public static string ConfigLocation
        {
            get { return DataPath + "\\" + CONFIG_FILE; }
        }

        /// <summary>
        /// Every access calls Directory.CreateDirectory, so the folder is created as a side effect.
        /// That call does nothing when the folder already exists.
        /// </summary>
        public static string DataPath
        {
            get
            {
                string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                string folder = common + CONFIG_FOLDER;
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string SwivelPath
        {
            get
            {
                string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                string folder = common + SWIVEL_FOLDER;
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string LogFile
        {
            get
            {
                return DataPath + "\\" + LOG_FILE;
            }
        }

        /// <summary>
        /// Returns null only when LoadSettings returns false, which happens when the file exists
        /// but is not well-formed XML. A missing file gives an instance filled with defaults.
        /// </summary>
        public static SwivelSettings SettingsFromLocation(string location)
        {
            SwivelSettings settings = EmptySettings;
            return settings.LoadSettings(location) ? settings : null;
        }

        public static SwivelSettings EmptySettings
        {
            get { return new SwivelSettings(); }
        }

        /// <summary>
        /// WebHeaders has no setter, so the dictionary is created here once. Loading and
        /// SetDefaults clear it rather than replace it.
        /// </summary>
        private SwivelSettings()
        {
            WebHeaders = new Dictionary<string, string>();
        }

        public bool AuthenticationProviderEnabled { get; set; }
        public bool ProxyEnabled { get; set; }
        public bool Ssl { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Context { get; set; }
        public string Secret { get; set; }

        public bool Ssl2 { get; set; }
        public string Server2 { get; set; }
        public int Port2 { get; set; }
        public string Context2 { get; set; }
        public string Secret2 { get; set; }

        public bool AcceptSelfSigned { get; set; }
        public bool AllowNonSwivelUsers { get; set; }
        public bool IgnoreDomainPrefix { get; set; }
        public bool IgnoreDomainSuffix { get; set; }
        public bool HideOtc { get; set; }

        /// <summary>
        /// A flags value. Several protocols can be combined with '|', which is how SettingsFromXml
        /// parses it and SettingsToXml writes it.
        /// </summary>
        public SecurityProtocolType ClientTlsVersion { get; set; }

        public WebProxyTypes WebProxyType { get; set; }
        public string WebProxy { get; set; }
        /// <summary>
        /// Extra header names mapped to their values. They are loaded from and saved to keys with
        /// the WEB_HEADER prefix.
        /// </summary>
        public Dictionary<string, string> WebHeaders { get; }
        public string UserAgent { get; set; }

        public ImageProxyTypes ImageProxyType { get; set; }
        public string LocalProxyPath { get; set; }

        public SwivelImageType LoginImageType { get; set; }
        /// <summary>
        /// The lower-case invariant-culture form of LoginImageType's ToString result.
        /// </summary>
        public string ChosenImageType
        {
            get
            {
                return LoginImageType.ToString().ToLower(CultureInfo.InvariantCulture);
            }
        }
        public bool AutoShowImage { get; set; }

        public string AdfsUrl { get; set; }

        /// <summary>
        /// Chooses the address by ImageProxyType. Direct gives the servlet URL on the primary or
        /// standby server, Local and Remote give LocalProxyPath plus the proxy page, and Manual
        /// returns the stored URL. The four other Get*Url methods follow the same pattern.
        /// </summary>
        public string GetTuringUrl(bool standby)
        {
            switch (ImageProxyType)
            {
                case ImageProxyTypes.Direct:
                    return GetServletAddress(DIRECT_TURING_PATH, standby);
                case ImageProxyTypes.Local:
                case ImageProxyTypes.Remote:
                    return LocalProxyPath + PROXY_TURING_PATH;
                default:
                    return turingUrl;
            }
        }

        /// <summary>
        /// The setter writes only the backing field, so reading the property right after a set
        /// returns the assigned value only in Manual mode.
        /// </summary>
        public string TuringUrl
        {
            get
            {
                return GetTuringUrl(false);
            }
            set
            {
                turingUrl = value;
            }
        }

        public string PinpadUrl
        {
            get
            {
                return GetPinpadUrl(false);
            }
            set
            {
                pinpadUrl = value;
            }
        }

        public string GetPinpadUrl(bool standby)
        {
            switch (ImageProxyType)
            {
                case ImageProxyTypes.Direct:
                    return GetServletAddress(DIRECT_PINPAD_PATH, standby);
                case ImageProxyTypes.Local:
                case ImageProxyTypes.Remote:
                    return LocalProxyPath + PROXY_PINPAD_PATH;
                default:
                    return pinpadUrl;
            }
        }

        public string MessageUrl
        {
            get
            {
                return GetMessageUrl(false);
            }
            set
            {
                messageUrl = value;
            }
        }

        public string GetMessageUrl(bool standby)
        {
            switch (ImageProxyType)
            {
                case ImageProxyTypes.Direct:
                    return GetServletAddress(DIRECT_MESSAGE_PATH, standby);
                case ImageProxyTypes.Local:
                case ImageProxyTypes.Remote:
                    return LocalProxyPath + PROXY_MESSAGE_PATH;
                default:
                    return messageUrl;
            }
        }

        public string PushUrl
        {
            get
            {
                return GetPushUrl(false);
            }
            set
            {
                oneTouchUrl = value;
            }
        }

        public string GetPushUrl(bool standby)
        {
            switch (ImageProxyType)
            {
                case ImageProxyTypes.Direct:
                    return GetServletAddress(DIRECT_PUSH_PATH, standby);
                case ImageProxyTypes.Local:
                case ImageProxyTypes.Remote:
                    return LocalProxyPath + PROXY_PUSH_PATH;
                default:
                    return oneTouchUrl;
            }
        }

        public string PushResponseUrl
        {
            get
            {
                return GetPushResponseUrl(false);
            }
            set
            {
                oneTouchResponseUrl = value;
            }
        }

        public string GetPushResponseUrl(bool standby)
        {
            switch (ImageProxyType)
            {
                case ImageProxyTypes.Direct:
                    return GetServletAddress(DIRECT_PUSH_RESPONSE_PATH, standby);
                case ImageProxyTypes.Local:
                case ImageProxyTypes.Remote:
                    return LocalProxyPath + PROXY_PUSH_RESPONSE_PATH;
                default:
                    return oneTouchResponseUrl;
            }
        }

        /// <summary>
        /// Unlike the other URLs, this one has no Direct servlet, so Direct mode yields an empty
        /// string.
        /// </summary>
        public string SessionStartUrl
        {
            get
            {
                switch (ImageProxyType)
                {
                    case ImageProxyTypes.Direct:
                        return "";
                    case ImageProxyTypes.Local:
                    case ImageProxyTypes.Remote:
                        return LocalProxyPath + PROXY_SESSION_PATH;
                    default:
                        return sessionStartUrl;
                }
            }
            set
            {
                sessionStartUrl = value;
            }
        }

        public string JavaScriptPath
        {
            get { return DataPath + "\\" + JAVASCRIPT_PATH; }
        }

        public string StylesheetPath
        {
            get { return DataPath + "\\" + STYLESHEET_PATH; }
        }

        public LoggingLevel LogLevel { get; set; }

        public string GetServletAddress(string servlet, bool standby = false)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((standby ? Ssl2 : Ssl) ? "https://" : "http://");
            // A null servlet becomes empty, which leaves a trailing slash after the context.
            // Removing a leading slash stops the result from containing a double slash.
            if (servlet == null)
                servlet = "";
            else if (servlet.StartsWith("/"))
                servlet = servlet.Substring(1);
            if (standby)
                sb.AppendFormat("{0}:{1}/{2}/{3}", Server2, Port2, Context2, servlet);
            else
                sb.AppendFormat("{0}:{1}/{2}/{3}", Server, Port, Context, servlet);
            return sb.ToString();
        }

        /// <summary>
        /// GetElementsByTagName matches "add" elements at any depth below parent. When a key
        /// repeats, the later value wins. GetAttribute returns an empty string for a missing
        /// attribute.
        /// </summary>
        private static Dictionary<string, string> ReadSettings(XmlElement parent)
        {
            var settings = new Dictionary<string, string>();

            foreach (XmlElement entry in parent.GetElementsByTagName("add"))
            {
                settings[entry.GetAttribute("key")] = entry.GetAttribute("value");
            }
            return settings;
        }

        /// <summary>
        /// Returns the stored value whenever the key is present, even if that value is empty.
        /// defValue is used only when the key is absent.
        /// </summary>
        private static string GetSetting(IDictionary<string, string> settings, string name, string defValue = "")
        {
            return settings.ContainsKey(name) ? settings[name] : defValue;
        }

        /// <summary>
        /// Falls back to defValue when the key is missing or when Boolean.TryParse rejects the
        /// text. For example, "1" gives defValue, while "TRUE" parses as true.
        /// </summary>
        private static bool GetBoolSetting(IDictionary<string, string> settings, string name, bool defValue)
        {
            bool value;
            return settings.ContainsKey(name) && Boolean.TryParse(settings[name], out value) ? value : defValue;
        }

        /// <summary>
        /// Falls back to defValue when the key is missing or the text is not an Int32 (too large,
        /// blank or not numeric).
        /// </summary>
        private static int GetIntSetting(IDictionary<string, string> settings, string name, int defValue)
        {
            int value;
            return settings.ContainsKey(name) && Int32.TryParse(settings[name], out value) ? value : defValue;
        }

        /// <summary>
        /// Returns false only when the XML fails to parse. A missing file applies SetDefaults and
        /// returns true. When the document has a root, appSettings and languages are read
        /// separately, and either section may be absent.
        /// </summary>
        public bool LoadSettings(string location)
        {
            if (File.Exists(location))
            {
                using (var file = new StreamReader(location))
                {
                    var doc = new XmlDocument();
                    // Clearing the resolver means external entities and DTDs that the file refers
                    // to are not fetched while it loads.
                    doc.XmlResolver = null;
                    try
                    {
                        doc.Load(file);
                    }
                    catch (Exception ex)
                    {
                        Logger.DefaultLogger.LogError("Error loading settings from {0}: {1}", location, ex.Message);
                        // The exception message is logged and the instance is left partly filled,
                        // which is why SettingsFromLocation discards it.
                        return false;
                    }

                    var root = doc.DocumentElement;

                    // A root without an appSettings element leaves the properties at their C#
                    // defaults, because SetDefaults runs only when the file is missing.
                    if (root != null)
                    {
                        var appSettings = root[APP_SETTINGS];
                        if (appSettings != null)
                        {
                            SettingsFromXml(appSettings);
                        }

                        var langSettings = root[LANG_SETTINGS];
                        if (langSettings != null)
                        {
                            foreach (XmlElement lang in langSettings.GetElementsByTagName(SINGLE_LANGUAGE))
                            {
                                var lcidStr = lang.GetAttribute(LANG_ID);
                                int lcid;
                                if (!String.IsNullOrEmpty(lcidStr) && Int32.TryParse(lcidStr, out lcid))
                                {
                                    // Entries with a positive lcid overwrite earlier ones. An lcid
                                    // of 0 or below is accepted only while key 0 is unset, so the
                                    // first such entry sets the default language and later ones
                                    // are skipped. Both cases are stored under the parsed lcid.
                                    if (lcid > 0 || !languages.ContainsKey(0))
                                    {
                                        var langSet = ReadSettings(lang);
                                        // Each phrase id the element omits is filled with the id
                                        // itself. A Language element that has only "Otc" therefore
                                        // gets, for example, "Refresh" mapped to "Refresh".
                                        foreach (var phraseId in GetPhraseIds().Where(phraseId => !langSet.ContainsKey(phraseId)))
                                        {
                                            langSet[phraseId] = phraseId;
                                        }
                                        languages[lcid] = langSet;
                                    }
                                }
                            }
                        }
                        // When the file gives no default language, SetDefaultPhrases creates one.
                        // It also replaces 0x409 and 0x809 with copies of that default, which
                        // discards any of those locales loaded just above.
                        if (!languages.ContainsKey(0))
                        {
                            SetDefaultPhrases();
                        }
                    }
                }
            }
            else
            {
                // Defaults are applied before logging, so callers still receive a usable instance.
                SetDefaults();
                Logger.DefaultLogger.LogInfo("Settings file {0} does not exist.", location);
            }

            return true;
        }

        /// <summary>
        /// Reads the appSettings entries into the properties, each with its own fallback. It then
        /// works out the image type and the TLS, proxy and header settings from the values already
        /// read.
        /// </summary>
        private void SettingsFromXml(XmlElement settingsElem)
        {
            var settings = ReadSettings(settingsElem);

            Server = GetSetting(settings, SERVER);
            // A missing Secure key gives false here, whereas SetDefaults uses true.
            Ssl = GetBoolSetting(settings, SSL, false);
            Port = GetIntSetting(settings, PORT, 8080);
            Context = GetSetting(settings, CONTEXT, "sentry");
            Secret = GetSetting(settings, SECRET);

            Server2 = GetSetting(settings, SERVER2);
            Ssl2 = GetBoolSetting(settings, SSL2, false);
            Port2 = GetIntSetting(settings, PORT2, 8080);
            Context2 = GetSetting(settings, CONTEXT2, "sentry");
            Secret2 = GetSetting(settings, SECRET2);

            AcceptSelfSigned = GetBoolSetting(settings, IGNORE_CERT_ERRORS, false);
            AllowNonSwivelUsers = GetBoolSetting(settings, ALLOW_NON_SWIVEL_USERS, false);

            IgnoreDomainPrefix = GetBoolSetting(settings, IGNORE_DOMAIN_PREFIX, true);
            IgnoreDomainSuffix = GetBoolSetting(settings, IGNORE_DOMAIN_SUFFIX, false);
            HideOtc = GetBoolSetting(settings, HIDE_OTC, false);

            // Enum.TryParse is called without ignoreCase, so "local" is not recognised and gives
            // Local only through the fallback. An unknown value also gives Local.
            ImageProxyType = Enum.TryParse(GetSetting(settings, IMAGE_PROXY_TYPE, ImageProxyTypes.Local.ToString()), out ImageProxyTypes type) ? type : ImageProxyTypes.Local;

            AdfsUrl = GetSetting(settings, ADFS_URL);
            LocalProxyPath = GetSetting(settings, LOCAL_PROXY_PATH);

            // These setters store only the backing fields. The emptiness checks further down read
            // the getters, which return these values only in Manual mode.
            TuringUrl = GetSetting(settings, TURING_URL);
            PinpadUrl = GetSetting(settings, PINPAD_URL);
            MessageUrl = GetSetting(settings, MESSAGE_URL);
            PushUrl = GetSetting(settings, PUSH_URL);
            PushResponseUrl = GetSetting(settings, PUSH_RESPONSE_URL);
            SessionStartUrl = GetSetting(settings, SESSION_START_URL);

            string imageTypeStr = GetSetting(settings, IMAGE_TYPE);
            var imageType = SwivelImageType.FromString(imageTypeStr);
            if (imageType == null)
            {
                imageTypeStr = "";
            }

            // When the image type is unknown or empty, it is inferred from whichever URL getter is
            // not empty, with Pinpad checked first. In Direct, Local and Remote modes the getters
            // build non-empty addresses, so Pinpad is always the one chosen there.
            if (String.IsNullOrEmpty(imageTypeStr))
            {
                if (!String.IsNullOrEmpty(PinpadUrl))
                {
                    imageType = SwivelImageType.Pinpad;
                }
                else if (!String.IsNullOrEmpty(TuringUrl))
                {
                    imageType = SwivelImageType.Turing;
                }
            }
            // Supplies a servlet address only when the stored URL would otherwise read as empty,
            // which can happen only in Manual mode.
            if (SwivelImageType.Turing.Equals(imageType) && String.IsNullOrEmpty(TuringUrl))
            {
                TuringUrl = GetServletAddress("SCImage");
            }
            else if (SwivelImageType.Pinpad.Equals(imageType) && String.IsNullOrEmpty(PinpadUrl))
            {
                PinpadUrl = GetServletAddress("SCPinPad");
            }
            LoginImageType = imageType;

            string logLevelText = GetSetting(settings, LOGGING_LEVEL);
            if (String.IsNullOrEmpty(logLevelText))
            {
                LogLevel = LoggingLevel.None;
            }
            else
            {
                // The log level is parsed without regard to case. An unrecognised level turns
                // logging off, just as a missing one does.
                LogLevel = Enum.TryParse(logLevelText, true, out LoggingLevel level) ? level : LoggingLevel.None;
            }

            AutoShowImage = GetBoolSetting(settings, AUTO_SHOW_IMAGE, true);

            AuthenticationProviderEnabled = GetBoolSetting(settings, AUTH_PROVIDER_ENABLED, true);
            ProxyEnabled = GetBoolSetting(settings, PROXY_ENABLED, false);

            string tlsVersion = GetSetting(settings, PINSAFE_CLIENT_TLS_VERSION);
            // A missing value means Tls12. Otherwise each '|'-separated name is parsed without
            // regard to case and OR-ed into the result. For example, "Tls11|Tls12" yields Tls11 |
            // Tls12.
            if (String.IsNullOrEmpty(tlsVersion))
            {
                ClientTlsVersion = SecurityProtocolType.Tls12;
            }
            else
            {
                // The result starts from SystemDefault, whose value is 0, so it stays
                // SystemDefault only if no name parsed. That case is then turned into Tls12.
                ClientTlsVersion = SecurityProtocolType.SystemDefault;
                foreach (var val in tlsVersion.Split('|'))
                {
                    if (Enum.TryParse(val, true, out SecurityProtocolType protocol))
                    {
                        ClientTlsVersion |= protocol;
                    }
                }
                if (ClientTlsVersion == SecurityProtocolType.SystemDefault)
                {
                    ClientTlsVersion = SecurityProtocolType.Tls12;
                }
            }

            // The proxy type is case-sensitive and falls back to Automatic. WebProxy is read only
            // in Manual mode and otherwise keeps its earlier value.
            string proxyType = GetSetting(settings, WEB_PROXY_TYPE);
            if (String.IsNullOrEmpty(proxyType))
            {
                WebProxyType = WebProxyTypes.Automatic;
            }
            else
            {
                WebProxyType = Enum.TryParse(proxyType, out WebProxyTypes webProxyType) ? webProxyType : WebProxyTypes.Automatic;
                if (WebProxyType == WebProxyTypes.Manual)
                {
                    WebProxy = GetSetting(settings, WEB_PROXY);
                }
            }
            UserAgent = GetSetting(settings, USER_AGENT);
            // Clearing the headers before reloading stops headers left over from an earlier load
            // from surviving.
            WebHeaders.Clear();
            foreach (var entry in settings)
            {
                // For example, a key "WebHeader_X-Trace" with value "1" produces
                // WebHeaders["X-Trace"] = "1".
                if (entry.Key.StartsWith(WEB_HEADER))
                {
                    var headerName = entry.Key.Substring(WEB_HEADER.Length);
                    WebHeaders[headerName] = entry.Value;
                }
            }
        }

        /// <summary>
        /// Merges settings into parent's "add" children. Existing keys get their value updated and
        /// are removed from the dictionary, "add" elements whose key is not in it are removed, and
        /// the keys that remain are added as new elements. The settings dictionary is emptied of
        /// every key it matched, so callers must not reuse it afterwards.
        /// </summary>
        private static void WriteSettings(XmlDocument configDoc, XmlNode parent, IDictionary<string, string> settings)
        {
            XmlNodeList childNodes = parent.ChildNodes;
            XmlText spaceNode = null;
            XmlText settingTextNode = null;

            for (int i = 0; i < childNodes.Count; i++)
            {
                var element = childNodes[i] as XmlElement;

                if (element != null)
                {
                    if (element.Name.Equals("add"))
                    {
                        var key = element.GetAttribute("key");

                        if (settings.ContainsKey(key))
                        {
                            element.SetAttribute("value", settings[key]);
                            settings.Remove(key);
                        }
                        else
                        {
                            parent.RemoveChild(element);
                        }

                        if (spaceNode != null)
                        {
                            // The whitespace seen before the first "add" element is kept as the
                            // indentation to use for every new entry.
                            settingTextNode = configDoc.CreateTextNode(spaceNode.InnerText);
                        }
                    }
                }
                else if (settingTextNode == null && childNodes[i] is XmlText)
                {
                    spaceNode = (XmlText)childNodes[i];
                }
            }
            // When no whitespace node exists, a newline followed by four spaces is used.
            settingTextNode = settingTextNode ?? configDoc.CreateTextNode(spaceNode == null ? "\n    " : spaceNode.InnerText);

            XmlNode lastSpace;
            // In an empty parent the indentation node becomes the anchor. Otherwise a copy is
            // placed before the last child, so new entries sit ahead of the whitespace that closes
            // the element.
            if (childNodes.Count == 0)
            {
                lastSpace = parent.AppendChild(settingTextNode.CloneNode(true));
            }
            else
            {
                lastSpace = parent.InsertBefore(settingTextNode.CloneNode(true), childNodes[childNodes.Count - 1]);
            }

            foreach (var entry in settings)
            {
                var setting = configDoc.CreateElement("add");
                setting.SetAttribute("key", entry.Key);
                setting.SetAttribute("value", entry.Value);

                // Each new entry is inserted before the anchor as an indentation node followed by
                // the element, which keeps them in dictionary order.
                parent.InsertBefore(settingTextNode.CloneNode(true), lastSpace);
                parent.InsertBefore(setting, lastSpace);
            }
        }

        /// <summary>
        /// Builds a new document rather than editing the file on disk. It writes appSettings from
        /// the properties and one Language element for each entry in the languages map.
        /// </summary>
        public bool SaveSettings(string location)
        {
            var configDoc = new XmlDocument();

            var root = configDoc.CreateElement(ROOT_ELEM);
            configDoc.AppendChild(root);

            var appSettings = configDoc.CreateElement(APP_SETTINGS);
            root.AppendChild(appSettings);

            // appSettings has just been created and has no children, so this dictionary starts
            // empty and is filled only by SettingsToXml.
            var settings = ReadSettings(appSettings);

            SettingsToXml(configDoc, appSettings, settings);

            // In a freshly built document this lookup finds nothing, so a Languages element is
            // always created and every locale goes through the toSave loop.
            var langSettings = root[LANG_SETTINGS];

            if (langSettings == null)
            {
                langSettings = configDoc.CreateElement(LANG_SETTINGS);
                root.AppendChild(langSettings);
            }

            XmlNodeList languageList = langSettings.GetElementsByTagName(SINGLE_LANGUAGE);
            var toSave = new HashSet<int>(languages.Keys);

            foreach (XmlElement lang in languageList)
            {
                var lcidStr = lang.GetAttribute(LANG_ID);
                int lcid;
                if (!String.IsNullOrEmpty(lcidStr) && Int32.TryParse(lcidStr, out lcid))
                {
                    if (toSave.Contains(lcid))
                    {
                        WriteSettings(configDoc, lang, languages[lcid]);
                        toSave.Remove(lcid);
                    }
                    else
                    {
                        langSettings.RemoveChild(lang);
                    }
                }
            }
            foreach (var lcid in toSave)
            {
                var lang = configDoc.CreateElement(SINGLE_LANGUAGE);
                langSettings.AppendChild(lang);
                lang.SetAttribute(LANG_ID, lcid.ToString());
                WriteSettings(configDoc, lang, languages[lcid]);
            }

            // Any older backup is deleted so that File.Move can take its name. The current file is
            // moved to ".bak" before the new one is written, so if Save throws, the previous
            // content remains in the backup.
            var backup = location + ".bak";

            if (File.Exists(backup))
            {
                File.Delete(backup);
            }
            if (File.Exists(location))
            {
                File.Move(location, backup);
            }

            using (var file = new StreamWriter(location))
            {
                // Output is indented with tabs. WriteSettings adds its own whitespace text nodes
                // to this.
                var wsettings = new XmlWriterSettings { Indent = true, IndentChars = "\t" };
                var writer = XmlWriter.Create(file, wsettings);
                try
                {
                    configDoc.Save(writer);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        public bool SaveToConfiguration()
        {
            return SaveSettings(ConfigLocation);
        }

        /// <summary>
        /// Converts each property to a string with invariant culture, matching the parsers in
        /// SettingsFromXml, then hands everything to WriteSettings.
        /// </summary>
        private void SettingsToXml(XmlDocument configDoc, XmlElement settingsElem, IDictionary<string, string> settings)
        {
            settings[SERVER] = Server;
            settings[PORT] = Port.ToString(CultureInfo.InvariantCulture);
            settings[CONTEXT] = Context;
            settings[SECRET] = Secret;
            settings[SSL] = Ssl.ToString(CultureInfo.InvariantCulture);

            settings[SERVER2] = Server2;
            settings[PORT2] = Port2.ToString(CultureInfo.InvariantCulture);
            settings[CONTEXT2] = Context2;
            settings[SECRET2] = Secret2;
            settings[SSL2] = Ssl2.ToString(CultureInfo.InvariantCulture);

            settings[IGNORE_CERT_ERRORS] = AcceptSelfSigned.ToString(CultureInfo.InvariantCulture);
            settings[ALLOW_NON_SWIVEL_USERS] = AllowNonSwivelUsers.ToString(CultureInfo.InvariantCulture);
            settings[IGNORE_DOMAIN_PREFIX] = IgnoreDomainPrefix.ToString(CultureInfo.InvariantCulture);
            settings[IGNORE_DOMAIN_SUFFIX] = IgnoreDomainSuffix.ToString(CultureInfo.InvariantCulture);
            settings[HIDE_OTC] = HideOtc.ToString(CultureInfo.InvariantCulture);
            settings[IMAGE_PROXY_TYPE] = ImageProxyType.ToString();
            settings[ADFS_URL] = AdfsUrl;
            settings[LOCAL_PROXY_PATH] = LocalProxyPath;

            settings[IMAGE_TYPE] = LoginImageType.ToString();
            settings[AUTO_SHOW_IMAGE] = AutoShowImage.ToString(CultureInfo.InvariantCulture);
            // These values come from the getters. In Direct, Local and Remote modes the file
            // therefore receives the built address rather than the stored field.
            settings[TURING_URL] = TuringUrl;
            settings[PINPAD_URL] = PinpadUrl;
            settings[MESSAGE_URL] = MessageUrl;
            settings[PUSH_URL] = PushUrl;
            settings[PUSH_RESPONSE_URL] = PushResponseUrl;
            settings[SESSION_START_URL] = SessionStartUrl;

            settings[LOGGING_LEVEL] = LogLevel.ToString();
            settings[AUTH_PROVIDER_ENABLED] = AuthenticationProviderEnabled.ToString(CultureInfo.InvariantCulture);
            settings[PROXY_ENABLED] = ProxyEnabled.ToString(CultureInfo.InvariantCulture);

            // Writes only the Ssl3, Tls, Tls11 and Tls12 flags, in that order, separated by '|'.
            // If none of them is set the value is empty, and SettingsFromXml reads an empty value
            // back as Tls12.
            var tlsVersion = new StringBuilder();
            bool added = false;
            if ((ClientTlsVersion & SecurityProtocolType.Ssl3) != 0)
            {
                tlsVersion.Append(SecurityProtocolType.Ssl3);
                added = true;
            }
            if ((ClientTlsVersion & SecurityProtocolType.Tls) != 0)
            {
                if (added) tlsVersion.Append('|');
                tlsVersion.Append(SecurityProtocolType.Tls);
                added = true;
            }
            if ((ClientTlsVersion & SecurityProtocolType.Tls11) != 0)
            {
                if (added) tlsVersion.Append('|');
                tlsVersion.Append(SecurityProtocolType.Tls11);
                added = true;
            }
            if ((ClientTlsVersion & SecurityProtocolType.Tls12) != 0)
            {
                if (added) tlsVersion.Append('|');
                tlsVersion.Append(SecurityProtocolType.Tls12);
            }
            settings[PINSAFE_CLIENT_TLS_VERSION] = tlsVersion.ToString();

            settings[WEB_PROXY_TYPE] = WebProxyType.ToString();
            // The address is saved only in Manual mode, matching the load side, which reads it
            // only in that mode.
            settings[WEB_PROXY] = WebProxyType == WebProxyTypes.Manual ? WebProxy : "";
            settings[USER_AGENT] = UserAgent;
            foreach (var entry in WebHeaders)
            {
                settings[WEB_HEADER + entry.Key] = entry.Value;
            }

            WriteSettings(configDoc, settingsElem, settings);
        }

        /// <summary>
        /// Values used when no settings file exists. It also resets the phrases through
        /// SetDefaultPhrases, which replaces locales 0, 0x409 and 0x809.
        /// </summary>
        public void SetDefaults()
        {
            Server = "";
            Port = 8080;
            Context = "sentry";
            Secret = "";
            Ssl = true;

            Server2 = "";
            Port2 = 8080;
            Context2 = "sentry";
            Secret2 = "";
            Ssl2 = true;

            AcceptSelfSigned = false;
            AllowNonSwivelUsers = false;
            IgnoreDomainPrefix = true;
            IgnoreDomainSuffix = false;
            HideOtc = false;
            ImageProxyType = ImageProxyTypes.Local;
            LocalProxyPath = "";
            LoginImageType = SwivelImageType.None;
            AutoShowImage = true;
            LogLevel = LoggingLevel.None;
            AuthenticationProviderEnabled = true;
            ProxyEnabled = false;
            ClientTlsVersion = SecurityProtocolType.Tls12;
            WebProxyType = WebProxyTypes.Automatic;
            UserAgent = "";
            WebHeaders.Clear();


            SetDefaultPhrases();
        }

        /// <summary>
        /// Replaces the default language (key 0) with built-in text. Most keys map to themselves,
        /// while a few, such as OTC_LABEL, are given different text.
        /// </summary>
        private void SetDefaultPhrases()
        {
            languages[0] = new Dictionary<string, string>
            {
                [PROVIDER_FRIENDLY_NAME] = "CydaLix",
                [PROVIDER_DESCRIPTION] = "CydaLix Authentication Provider",
                [PAGE_TITLE] = "CydaLix Authentication",
                [LOGIN_TYPE_LABEL] = LOGIN_TYPE_LABEL,
                [OTC_LABEL] = "OTC",
                [CONTINUE_LABEL] = CONTINUE_LABEL,
                [AUTH_NOT_REQUIRED] = "No further authentication required",
                [CLEAR] = CLEAR,
                [REFRESH] = REFRESH,
                [TURING_OPTION] = TURING_OPTION,
                [PINPAD_OPTION] = PINPAD_OPTION,
                [MESSAGE_OPTION] = MESSAGE_OPTION,
                [ONE_TOUCH_OPTION] = "Push",
                [ONE_TOUCH_WAITING] = "Waiting for Push response",
            };
            // Always create the two English locales
            CreateLocale(0x409);
            CreateLocale(0x809);
        }

        /// <summary>
        /// Creates a new dictionary that copies the default language and replaces any locale
        /// already stored under localeId. If there is no default, the new locale is empty.
        /// </summary>
        public Dictionary<string, string> CreateLocale(int localeId)
        {
            var locale = new Dictionary<string, string>();
            CopyDefaultLanguage(locale);
            languages[localeId] = locale;
            return locale;
        }

        /// <summary>
        /// Returns a copy of the keys, so callers can change the languages map while they iterate
        /// the result.
        /// </summary>
        public Collection<int> GetLanguages()
        {
            return new Collection<int>(languages.Keys.ToList());
        }
        public bool HasLanguage(int lcid)
        {
            return languages.ContainsKey(lcid);
        }
        public void CopyDefaultLanguage(Dictionary<string, string> lang)
        {
            CopyLanguage(0, lang);
        }
        /// <summary>
        /// Always clears lang first, so an unknown lcid leaves it empty rather than unchanged.
        /// </summary>
        public void CopyLanguage(int lcid, Dictionary<string, string> lang)
        {
            lang.Clear();
            if (HasLanguage(lcid))
            {
                foreach (var e in languages[lcid])
                {
                    lang[e.Key] = e.Value;
                }
            }
        }

        /// <summary>
        /// Any negative lcid is treated as the default, 0. A null lang removes the locale.
        /// Otherwise the locale's contents are replaced by a copy of lang, and the locale is
        /// created if it is missing.
        /// </summary>
        public void UpdateLanguage(int lcid, Dictionary<string, string> lang)
        {
            if (lcid < 0)
            {
                lcid = 0;
            }
            if (lang == null)
            {
                if (HasLanguage(lcid))
                {
                    languages.Remove(lcid);
                }
                return;
            }
            Dictionary<string, string> dest;
            if (HasLanguage(lcid))
            {
                dest = languages[lcid];
            }
            else
            {
                dest = new Dictionary<string, string>();
                languages[lcid] = dest;
            }
            // The settings' own dictionary, as CreateLocale returns it, already holds the text.
            if (dest == lang)
            {
                return;
            }
            // Clearing dest is safe only because of the reference check above. If dest were the
            // same object as lang, this would empty lang before anything was copied from it.
            dest.Clear();
            foreach (var e in lang)
            {
                dest[e.Key] = e.Value;
            }
        }

        /// <summary>
        /// Text that is not a number returns phraseId unchanged, just as a phrase that is not found
        /// does.
        /// </summary>
        public string GetPhrase(string lcid, string phraseId)
        {
            int lang;
            if (!Int32.TryParse(lcid, out lang))
            {
                return phraseId;
            }
            return GetPhrase(lang, phraseId);
        }

        /// <summary>
        /// Unlike UpdateLanguage, this does not map a negative lcid to 0, and it adds a missing
        /// locale as an empty dictionary instead of copying the default.
        /// </summary>
        public void SetPhrase(int lcid, string phraseId, string text)
        {
            Dictionary<string, string> dest;
            if (languages.ContainsKey(lcid))
            {
                dest = languages[lcid];
            }
            else
            {
                dest = new Dictionary<string, string>();
                languages[lcid] = dest;
            }
            dest[phraseId] = text;
        }


        /// <summary>
        /// The default language is used only when lcid is not stored at all. If the locale exists
        /// but lacks the phrase, phraseId itself is returned. For example, an lcid of 1031 with no
        /// dictionary uses key 0.
        /// </summary>
        public string GetPhrase(int lcid, string phraseId)
        {
            Dictionary<string, string> lang = null;

            if (languages.ContainsKey(lcid))
            {
                lang = languages[lcid];
            }
            else if (languages.ContainsKey(0))
            {
                lang = languages[0];
            }

            if (lang != null && lang.ContainsKey(phraseId))
            {
                return lang[phraseId];
            }
            return phraseId;
        }

        /// <summary>
        /// Each call returns a new Collection built from PHRASE_IDS.
        /// </summary>
        public Collection<String> GetPhraseIds()
        {
            return new Collection<string>(PHRASE_IDS);
        }
    }

}
