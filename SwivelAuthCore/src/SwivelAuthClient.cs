using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// 
    ///     Client API for communication with Swivel Authentication servers via HTTP autentication.
    /// 
    /// <para>
    ///     At its simplest, this class can be instantiated by passing a SwivelSettings instance, after which
    ///     functions from the Authentication API can be called. For those that require a response from Swivel,
    ///     the Error property holds the reason when the function fails.
    /// </para>
    /// <para>
    ///     By default the client shares a SwivelMonitor, which checks the state of the primary and
    ///     standby servers. The UseStandby property reports whether the standby server is in use.
    ///     When the client is no longer required, call Dispose() to release the monitor.
    /// </para>
    /// </summary>
    public class SwivelAuthClient : IDisposable
    {
        private XmlDocument responseDoc;

        private readonly SwivelMonitor monitor;
        private bool force;
        private bool useStandby;

        /// <summary>
        /// Create a SwivelAuthClient instance using the settings specified in the Application Configuration
        /// </summary>
        public SwivelAuthClient()
            : this(SwivelSettings.SettingsFromConfiguration)
        {
        }

        /// <summary>
        /// Create a SwivelAuthClient instance using the specified settings
        /// </summary>
        /// <param name="settings">settings to use when communicating</param>
        public SwivelAuthClient(SwivelSettings settings) : this(settings, true, false)
        {
        }

        public SwivelAuthClient(SwivelSettings settings, bool allowStandby, bool forceStandby)
        {
            Settings = settings;

            if (allowStandby)
            {
                force = false;
                monitor = SwivelMonitor.GetMonitor(settings);
                monitor.Start();
            }
            else
            {
                monitor = null;
                useStandby = forceStandby;
                force = true;
            }
        }

        // Clean up the monitor if this object is destroyed
        public void Dispose()
        {
            monitor?.Release();
        }

        /// <summary>
        /// Gets whether to use the standby server or whether it is monitoring system designates it
        /// should be used
        /// </summary>
        public bool UseStandby
        {
            get => !force ? monitor?.UseStandby ?? useStandby : useStandby;
            set { useStandby = value; force = true; }
        }

        private string Secret
        {
            get
            {
                return UseStandby ? Settings.Secret2 : Settings.Secret;
            }
        }

        /// <summary>
        /// Settings that this client is using
        /// </summary>
        public SwivelSettings Settings { get; }

        /// <summary>
        /// Whether to accept self-signed certificates
        /// </summary>
        private bool AcceptSelfSigned => Settings.AcceptSelfSigned;

        /// <summary>
        /// TLS version to use when connecting
        /// </summary>
        private SecurityProtocolType ClientTlsVersion => Settings.ClientTlsVersion;

        /// <summary>
        /// Whether to allow non-Swivel users to authenticate
        /// </summary>
        private bool AllowNonSwivelUsers => Settings.AllowNonSwivelUsers;

        /// <summary>
        /// Url to use for Turing authentication
        /// </summary>
        public string TuringUrl => Settings.GetTuringUrl(UseStandby);

        /// <summary>
        /// Url to use for sending a message with a code.
        /// </summary>
        public string MessageUrl => Settings.GetMessageUrl(UseStandby);

        /// <summary>
        /// Url to use for push authentication.
        /// </summary>
        public string PushUrl => Settings.GetPushUrl(UseStandby);

        /// <summary>
        /// Url to use for PINpad authentication.
        /// </summary>
        public string PinpadUrl => Settings.GetPinpadUrl(UseStandby);

        public string GetAgentAddress(bool standby)
        {
            return GetServletAddress("AgentXML", standby);
        }

        public string ImageAddress => GetServletAddress("SCImage");
        private string PushAddress => GetServletAddress("TCImageCall");
        private string PushResponseAddress => GetServletAddress("GETOtc");
        private string PinpadAddress => GetServletAddress("SCPinPad");

        private string GetServletAddress(string servlet)
        {
            return GetServletAddress(servlet, UseStandby);
        }

        private string GetServletAddress(string servlet, bool standby)
        {
            return Settings.GetServletAddress(servlet, standby);
        }

        private string MessageAddress => GetServletAddress("DCMessage");

        /// <summary>
        /// Error associated with the last server response.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Warnings associated with the last server response
        /// </summary>
        public string[] Warnings { get; private set; }

        /// <summary>
        /// The most recent complete HTTP request used.
        /// </summary>
        public string Request { get; private set; }

        /// <summary>
        /// The most recent complete response from the server.
        /// </summary>
        public string Response { get; private set; }

        /// <summary>
        /// 
        /// Check that the authentication server is available.
        /// 
        /// </summary>
        /// <param name="standby">True if we're using a standby Sentry.</param>
        /// <returns>true if server is active</returns>
        public async Task<bool> Ping(bool standby)
        {
            // Build up the request
            try
            {
                var data = new StringWriter();
                var requestXml = new XmlTextWriter(data);

                requestXml.WriteStartDocument();
                requestXml.WriteStartElement("SASRequest");
                requestXml.WriteElementString("action", "ping");
                requestXml.WriteEndElement();
                requestXml.Close();

                Request = data.ToString();

                return await DoRequestAsync(standby);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 
        /// Queries the authentication server for existence of the specified username.
        /// 
        /// </summary>
        public bool UserExists(string username)
        {
            try
            {
                var authRequest = new StringWriter();
                var requestXml = new XmlTextWriter(authRequest);

                requestXml.WriteStartDocument();
                requestXml.WriteStartElement("SASRequest");
                requestXml.WriteElementString("version", "3.8");
                requestXml.WriteElementString("action", "existsbyattribute");
                requestXml.WriteElementString("username", AdjustUsername(username));
                requestXml.WriteElementString("secret", Secret);
                requestXml.WriteEndElement();
                requestXml.Close();

                Request = authRequest.ToString();

                return DoRequest();
            }
            catch (Exception e)
            {
                Error = e.Message;
                return false;
            }
        }
        
        /// <summary>
        /// 
        /// Tell PINsafe to start a new Session.  A session ID is returned.
        /// 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="returnDummy">If True and no session ID is obtained, a random session ID is returned, otherwise an empty string will be returned.</param>
        /// <returns></returns>
        public string StartSession(string username, bool returnDummy = false)
        {
            Logger.DefaultLogger.LogDebug("StartSession for {0}", username);
            string sessionId;

            try
            {

                var sessionRequest = new StringWriter();
                //  <SASRequest>
                //      <action>sessionstart</action>
                //      <username>testusername</username>
                //      <secret>secretkey</secret> 
                //  </SASRequest>

                var requestXml = new XmlTextWriter(sessionRequest);

                requestXml.WriteStartDocument();
                requestXml.WriteStartElement("SASRequest");
                requestXml.WriteElementString("action", "sessionstart");
                requestXml.WriteElementString("username", AdjustUsername(username));
                requestXml.WriteElementString("secret", Secret);
                requestXml.WriteEndElement();
                requestXml.Close();

                Request = sessionRequest.ToString();

                if (DoRequest())
                {
                    var sessionIdList = responseDoc.GetElementsByTagName("SessionID");
                    sessionId = sessionIdList.Count > 0 ? sessionIdList[0].InnerText : "";
                }
                else
                {
                    sessionId = "";
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
                sessionId = "";
            }

            if (string.IsNullOrEmpty(sessionId) & returnDummy)
            {
                sessionId = RandomSessionId();
            }

            Logger.DefaultLogger.LogDebug("Session ID = {0}", sessionId);
            return sessionId;
        }

        /// <summary>
        /// Generate a random session ID.
        /// </summary>
        public static string RandomSessionId()
        {
            var sessId = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(sessId);
            }
            return new SoapHexBinary(sessId).ToString().ToLowerInvariant();
        }

        /// <summary>
        /// 
        /// Connect to PINsafe with a username, password, and token and create
        /// an authentication session.
        /// 
        /// </summary>
        public bool Login(string username, string password, string otc)
        {
            Error = null;
            try
            {
                var userExists = true;
                if (AllowNonSwivelUsers)
                {
                    userExists = UserExists(username);
                }

                if (userExists)
                {
                    var authRequest = new StringWriter();

                    var requestXml = new XmlTextWriter(authRequest);

                    requestXml.WriteStartDocument();
                    requestXml.WriteStartElement("SASRequest");
                    requestXml.WriteElementString("action", "login");
                    requestXml.WriteElementString("username", AdjustUsername(username));
                    requestXml.WriteElementString("password", password);
                    requestXml.WriteElementString("otc", otc);
                    requestXml.WriteElementString("secret", Secret);
                    requestXml.WriteEndElement();
                    requestXml.Close();

                    Request = authRequest.ToString();

                    var result = DoRequest();

                    if (string.IsNullOrEmpty(Error))
                    {
                        Error = result
                            ? "PINsafe login successful for " + username
                            : "PINsafe login failed for " + username;
                    }

                    return result;
                }
                
                // Only the server's answer that the user is unknown lets them through: no answer,
                // or one without a result, fails the login.
                if (responseDoc == null || responseDoc.GetElementsByTagName("Result").Count != 1)
                {
                    return false;
                }
                Error = "User " + username + " not known to PINsafe";
                return true;
            }
            catch (Exception e)
            {
                Error = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 
        /// Connect to PINsafe with a username, password, and token to change the user's
        /// PIN and OTC.
        /// 
        /// Returns true if successful, or false if not.
        /// 
        /// </summary>
        public bool ChangePin(string username, string password, string newPassword, string otc, string newOTC)
        {
            try
            {
                var authRequest = new StringWriter();
                var requestXml = new XmlTextWriter(authRequest);

                requestXml.WriteStartDocument();
                requestXml.WriteStartElement("SASRequest");
                requestXml.WriteElementString("action", "changepin");
                requestXml.WriteElementString("username", AdjustUsername(username));
                requestXml.WriteElementString("password", password);
                requestXml.WriteElementString("newpassword", newPassword);
                requestXml.WriteElementString("otc", otc);
                requestXml.WriteElementString("newotc", newOTC);
                requestXml.WriteElementString("secret", Secret);
                requestXml.WriteEndElement();
                requestXml.Close();

                Request = authRequest.ToString();

                return DoRequest();
            }
            catch (Exception e)
            {
                Error = e.Message;
                return false;
            }
        }

        private async Task<bool> DoRequestAsync(bool standby = false)
        {
            await SendRequestAsync(standby);

            if (string.IsNullOrWhiteSpace(Response))
            {
                return false;
            }

            responseDoc = new XmlDocument();
            try
            {
                responseDoc.LoadXml(Response);
            }
            catch
            {
                // Failed to get valid response
                return false;
            }

            bool result;

            var resultList = responseDoc.GetElementsByTagName("Result");

            if (resultList.Count == 1 && resultList[0].InnerText.Equals("PASS"))
            {
                result = true;
                
                var warningList = responseDoc.GetElementsByTagName("Warning");
                Warnings = new string[warningList.Count];
                for (var i = 0; i < warningList.Count; i++)
                {
                    Warnings[i] = warningList[i].InnerText;
                }
            }
            else
            {
                result = false;

                var errorList = responseDoc.GetElementsByTagName("Error");
                if (errorList.Count > 0)
                {
                    Error = errorList[0].InnerText;
                }
            }

            return result;
        }

        private bool DoRequest()
        {
            Logger.DefaultLogger.LogDebug("DoRequest: UseStandby = {0}", UseStandby.ToString());
            return DoRequest(UseStandby);
        }

        /// <summary>
        /// Execute a request to the server and check the result indicators are present
        /// </summary>
        /// <returns>True if all contents are as expected, otherwise false</returns>
        private bool DoRequest(bool standby)
        {
            SendRequest(standby);

            responseDoc = new XmlDocument();
            responseDoc.LoadXml(Response);

            bool result;

            var resultList = responseDoc.GetElementsByTagName("Result");

            if (resultList.Count == 1 && resultList[0].InnerText.Equals("PASS"))
            {
                result = true;

                var warningList = responseDoc.GetElementsByTagName("Warning");
                Warnings = new string[warningList.Count];
                for (var i = 0; i < warningList.Count; i++)
                {
                    Warnings[i] = warningList[i].InnerText;
                }
            }
            else
            {
                result = false;

                var errorList = responseDoc.GetElementsByTagName("Error");
                if (errorList.Count > 0)
                {
                    Error = errorList[0].InnerText;
                }
            }

            return result;
        }

        private async Task SendRequestAsync(bool standby)
        {
            Response = "";

            // Convert the request to URL arguments format, and then to a byte buffer
            var data = Encoding.UTF8.GetBytes(HttpUtility.UrlEncode(Request) ?? "");
            var address = "";

            // Send
            try
            {
                // Attempt to connect to the Swivel server.
                ServicePointManager.SecurityProtocol = ClientTlsVersion;
                address = GetAgentAddress(standby);

                // Accept self-signed certificates if configured.
                var client = new AgentWebClient(CertificateValidator);

                switch (Settings.WebProxyType)
                {
                    case SwivelSettings.WebProxyTypes.None:
                        client.Proxy = null;
                        break;
                    case SwivelSettings.WebProxyTypes.Automatic:
                        client.Proxy = WebRequest.DefaultWebProxy;
                        break;
                    case SwivelSettings.WebProxyTypes.Manual:
                    default:
                        client.Proxy = new WebProxy(Settings.WebProxy);
                        break;
                }

                if (!string.IsNullOrEmpty(Settings.UserAgent))
                {
                    client.Headers.Add("user-agent", Settings.UserAgent);
                }

                if (Settings.WebHeaders.Count > 0)
                {
                    foreach (var header in Settings.WebHeaders)
                    {
                        client.Headers.Add(header.Key, header.Value);
                    }
                }

                var bytes = await client.UploadDataTaskAsync(address, data);
                Response = Encoding.UTF8.GetString(bytes);
            }
            catch
            {
                Logger.DefaultLogger.LogError("Sentry server {0} not available", address);
            }
        }

        /// <summary>
        /// Send the request to the server
        /// </summary>
        private void SendRequest(bool standby)
        {
            Logger.DefaultLogger.LogDebug("SendRequest: using {0}", standby ? "standby" : "primary");

            Response = "";

            // Convert the request to URL arguments format, and then to a byte buffer
            var data = Encoding.UTF8.GetBytes(HttpUtility.UrlEncode(Request) ?? "");
            var address = "";
            
            // Send
            try
            {
                // Attempt to connect to the Swivel server.
                ServicePointManager.SecurityProtocol = ClientTlsVersion;
                address = GetAgentAddress(standby);
                Logger.DefaultLogger.LogDebug("SendRequest: using address {0}", address);
                
                // Accept self-signed certificates if configured.
                var client = new AgentWebClient(CertificateValidator);

                switch (Settings.WebProxyType)
                {
                    case SwivelSettings.WebProxyTypes.None:
                        client.Proxy = null;
                        break;
                    case SwivelSettings.WebProxyTypes.Automatic:
                        client.Proxy = WebRequest.DefaultWebProxy;
                        break;
                    case SwivelSettings.WebProxyTypes.Manual:
                    default:
                        client.Proxy = new WebProxy(Settings.WebProxy);
                        break;
                }

                if (!string.IsNullOrEmpty(Settings.UserAgent))
                {
                    client.Headers.Add("user-agent", Settings.UserAgent);
                }

                if (Settings.WebHeaders.Count > 0)
                {
                    foreach (var header in Settings.WebHeaders)
                    {
                        client.Headers.Add(header.Key, header.Value);
                    }
                }

                var bytes = client.UploadData(address, data);
                Response = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e)
            {
                Logger.DefaultLogger.LogError("Error connecting to Swivel server {0}: {1}.", address, e.Message + "\n" + e.StackTrace);
            }
        }

        private bool SelfSignedCertificateValidator(object sender, X509Certificate certificate, X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None
                || sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors;
        }

        /// <summary>
        /// Accepts self-signed certificates if configured. It is set on this client's own requests,
        /// so other HTTPS connections in the process keep the default checks.
        /// </summary>
        private RemoteCertificateValidationCallback CertificateValidator
            => AcceptSelfSigned ? SelfSignedCertificateValidator : (RemoteCertificateValidationCallback)null;

        /// <summary>
        /// WebClient whose requests check the server certificate with the given validator.
        /// </summary>
        private class AgentWebClient : WebClient
        {
            private readonly RemoteCertificateValidationCallback validator;

            public AgentWebClient(RemoteCertificateValidationCallback validator)
            {
                this.validator = validator;
            }

            protected override WebRequest GetWebRequest(Uri address)
            {
                var request = base.GetWebRequest(address);
                if (request is HttpWebRequest httpRequest)
                {
                    httpRequest.ServerCertificateValidationCallback = validator;
                }
                return request;
            }
        }

        private static Image BlankImage
        {
            get
            {
                // Simple blank image
                Bitmap image = new Bitmap(1, 1);
                image.SetPixel(0,0, Color.White);
                return image;
            }
        }

        /// <summary>
        /// Gets an image from the server for a user session, starting a session for the username if no session ID is given.
        /// </summary>
        /// <param name="sessionId">User session ID</param>
        /// <param name="username">Username to be used</param>
        /// <param name="baseAddress">Address of the image service to request</param>
        /// <param name="status">HTTP status code of the request</param>
        private Image GetImage(string sessionId, string username, string baseAddress, out int status)
        {    
            if (string.IsNullOrEmpty(sessionId))
            {
                if (!string.IsNullOrEmpty(username))
                {
                    sessionId = StartSession(username);
                }
                else
                {
                    status = (int)HttpStatusCode.OK;
                    return BlankImage;
                }
            }

            if (string.IsNullOrEmpty(sessionId))
            {
                sessionId = Settings.AllowNonSwivelUsers ? "invalid" : RandomSessionId();
            }

            var requestUrl = new StringBuilder(baseAddress);
            requestUrl.Append("?sessionid=");
            requestUrl.Append(sessionId);
            requestUrl.Append("&random=");
            requestUrl.Append(new Random().Next());

            string contentType;
            HttpStatusCode responseStatus;
            var image = GetPinsafeResponse(requestUrl.ToString(), out contentType, out responseStatus);

            status = (int)responseStatus;

            return (responseStatus == HttpStatusCode.OK) ? image : BlankImage;
        }

        public Image GetImage(string sessionId, string username, out int status)
        {
            return GetImage(sessionId, username, ImageAddress, out status);
        }

        public Image GetOneTouch(string sessionId, string username, out int status)
        {
            return GetImage(sessionId, username, PushAddress, out status);
        }

        /// <summary>
        /// Obtain the response from the grid used by PIN push, using the session ID previously requested
        /// </summary>
        /// <param name="sessionId">Session ID previously used in a request for a grid image</param>
        /// <param name="status">HTTP status result from the request</param>
        /// <returns></returns>
        public string GetOneTouchResponse(string sessionId, out int status)
        {
            try
            {
                return GetServletText(PushResponseAddress, sessionId, out status);
            }
            catch (Exception ex)
            {
                Logger.DefaultLogger.LogError("Error connecting to Swivel server {0}: {1}", PushResponseAddress, ex.Message + " \n " + ex.StackTrace);
                status = (int)HttpStatusCode.OK;
                return "Error connecting to Swivel server";
            }
        }

        /// <summary>
        /// Obtain the security string of a session as text, so that PINpad digits can be served locally
        /// </summary>
        /// <param name="sessionId">Session ID previously started</param>
        /// <param name="status">HTTP status result from the request</param>
        /// <returns>The security string, or empty when the request fails</returns>
        public string GetSCText(string sessionId, out int status)
        {
            try
            {
                return GetServletText(GetServletAddress("SCText"), sessionId, out status);
            }
            catch (Exception ex)
            {
                Logger.DefaultLogger.LogError("Error getting security string from Swivel server: {0}", ex.Message);
                status = (int)HttpStatusCode.InternalServerError;
                return "";
            }
        }

        private string GetServletText(string address, string sessionId, out int status)
        {
            var requestUrl = new StringBuilder(address);
            requestUrl.Append("?sessionid=");
            requestUrl.Append(sessionId);
            requestUrl.Append("&random=");
            requestUrl.Append(new Random().Next());
            Response = "";
            
            ServicePointManager.SecurityProtocol = ClientTlsVersion;
            var request = (HttpWebRequest)WebRequest
                .Create(requestUrl.ToString());
            request.ServerCertificateValidationCallback = CertificateValidator;

            switch (Settings.WebProxyType)
            {
                case SwivelSettings.WebProxyTypes.None:
                    request.Proxy = null;
                    break;
                case SwivelSettings.WebProxyTypes.Automatic:
                    request.Proxy = WebRequest.DefaultWebProxy;
                    break;
                case SwivelSettings.WebProxyTypes.Manual:
                default:
                    request.Proxy = new WebProxy(Settings.WebProxy);
                    break;
            }

            if (!string.IsNullOrEmpty(Settings.UserAgent))
            {
                request.Headers.Add("user-agent", Settings.UserAgent);
            }

            if (Settings.WebHeaders.Count > 0)
            {
                foreach (var header in Settings.WebHeaders)
                {
                    request.Headers.Add(header.Key, header.Value);
                }
            }

            using (var serverResponse = (HttpWebResponse)request.GetResponse())
            {
                var responseStatus = serverResponse.StatusCode;
                status =(int) responseStatus;

                if (responseStatus == HttpStatusCode.OK)
                {
                    using (var content = new MemoryStream())
                    {
                        var serverStream = serverResponse.GetResponseStream();
                        if (serverStream != null)
                        {
                            var buffer = new byte[1024];
                            var readCount = serverStream.Read(buffer, 0, buffer.Length);
                            while (readCount > 0)
                            {
                                content.Write(buffer, 0, readCount);
                                readCount = serverStream.Read(buffer, 0, buffer.Length);
                            }
                        }

                        return Encoding.UTF8.GetString(content.ToArray());
                    }
                }
            

                return "";
            }
        }

        /// <summary>
        /// Image returned from a blank pad request. 
        /// </summary>
        public static Image BlankPinpadImage
        {
            get
            {
                // Simple blank image
                Bitmap image = new Bitmap(1, 1);
                image.SetPixel(0, 0, Color.White);
                return image;
            }
        }

        /// <summary>
        /// Gets the PINpad image and corresponding authentication data.
        /// </summary>
        /// <param name="username">Username of user</param>
        /// <param name="padno">Identifier of the PINpad to use, for example PSE</param>
        /// <param name="status">HTTP status code of the request</param>
        /// <returns></returns>
        public Image GetPinpadImageForUsername(string username, string padno, out int status)
        {
            return GetPinpadImage(null, username, padno, out status);
        }

        /// <summary>
        /// Gets the PINpad image and corresponding authentication data.
        /// </summary>
        /// <param name="sessionId">SessionID of user</param>
        /// <param name="padno">Identifier of the PINpad to use, for example PSE</param>
        /// <param name="status">HTTP status code of the request</param>
        /// <returns></returns>
        public Image GetPinpadImageForSessionId(string sessionId, string padno, out int status)
        {
            return GetPinpadImage(sessionId, null, padno, out status);
        }

        private Image GetPinpadImage(string sessionId, string username, string padno, out int status)
        {
            try
            {
                var requestUrl = new StringBuilder(PinpadAddress);
                if (!string.IsNullOrEmpty(sessionId))
                {
                    requestUrl.Append("?sessionid=");
                    requestUrl.Append(sessionId);
                }
                else if (!string.IsNullOrEmpty(username))
                {
                    requestUrl.Append("?username=");
                    requestUrl.Append(HttpUtility.UrlEncode(AdjustUsername(username)));
                }
                requestUrl.Append("&padno=");
                requestUrl.Append(padno);
                requestUrl.Append("&random=");
                requestUrl.Append(new Random().Next());

                Logger.DefaultLogger.LogDebug("PINpad request address: {0}", requestUrl);

                string contentType;
                HttpStatusCode responseStatus;
                var image = GetPinsafeResponse(requestUrl.ToString(), out contentType, out responseStatus);

                status = (int)responseStatus;

                return (responseStatus == HttpStatusCode.OK) ? image : BlankImage;
            }
            catch(Exception) {
                status = (int)HttpStatusCode.NotFound;
                return BlankPinpadImage;
            }
        }

        /// <summary>
        /// Returns an optional message associated for a user and session.
        /// </summary>
        /// <param name="sessionId">PINsafe session ID</param>
        /// <param name="username">Username</param>
        /// <returns>Message image for the specified user</returns>
        public Image GetMessage(string sessionId, string username, out int status)
        {
            return GetImage(sessionId, username, MessageAddress, out status);
        }

        private Image GetPinsafeResponse(string requestUrl, out string contentType, out HttpStatusCode status)
        {
            var request = (HttpWebRequest)WebRequest.Create(requestUrl);

            request.ServerCertificateValidationCallback = CertificateValidator;
            ServicePointManager.SecurityProtocol = ClientTlsVersion;
            request.Proxy = null;
            request.KeepAlive = false;

            using (var serverResponse = (HttpWebResponse)request.GetResponse())
            {
                status = serverResponse.StatusCode;
                if (status == HttpStatusCode.OK)
                {
                    var content = new MemoryStream();
                    var serverStream = serverResponse.GetResponseStream();
                    if (serverStream != null)
                    {
                        var buffer = new byte[1024];
                        var readCount = serverStream.Read(buffer, 0, buffer.Length);
                        while (readCount > 0)
                        {
                            content.Write(buffer, 0, readCount);
                            readCount = serverStream.Read(buffer, 0, buffer.Length);
                        }
                    }

                    contentType = serverResponse.ContentType;

                    content.Position = 0;
                    return Image.FromStream(content);
                }

                contentType = "";
                return null;
            }
        }

        public string AdjustUsername(string username)
        {
            if (username == null)
            {
                return null;
            }
            if (Settings.IgnoreDomainPrefix)
            {
                var i = username.IndexOf("\\", StringComparison.Ordinal);
                if (i > 0 && i < username.Length)
                {
                    return username.Substring(i + 1);
                }
            }

            if (Settings.IgnoreDomainSuffix)
            {
                var i = username.IndexOf('@');
                if (i > 0)
                {
                    return username.Substring(0, i);
                }
            }

            return username;
        }
    }
}
