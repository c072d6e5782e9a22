// Stand-in for the authentication server (primary or standby) that SwivelAuthClient, the monitor
// and the proxy pages talk to. It serves the agent XML requests and the image servlets on
// 127.0.0.1, keeps sessions with a random security string (the digits 0-9 in random order) and
// checks one-time codes: the code for PIN digits d1..dn is the string's characters at positions
// d1..dn (1-based, 0 meaning the tenth). Messages and pushes to the user's device are written to
// the console; a device's approval of a push is "GET approve?sessionid=".
// Usage: SentryServer.exe PORT SECRET USERSFILE [CONTEXT]   (USERSFILE: "username pin" a line)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace SentryServer
{
    public class Server : IDisposable
    {
        private class Session
        {
            public string Id;
            public string User;
            public string SecurityString;
            public bool Open = true;
            public bool Approved;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string secret;
        private readonly Dictionary<string, string> pins;
        private readonly List<Session> sessions = new List<Session>();
        private readonly object sync = new object();

        public Server(int port, string secret, IDictionary<string, string> users, string context = "sentry")
        {
            this.secret = secret;
            pins = new Dictionary<string, string>(users, StringComparer.OrdinalIgnoreCase);
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/{1}/", port, context));
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: SentryServer.exe PORT SECRET USERSFILE [CONTEXT]");
                Environment.Exit(2);
            }
            var users = File.ReadAllLines(args[2])
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(parts => parts.Length == 2)
                .ToDictionary(parts => parts[0], parts => parts[1]);
            var server = new Server(int.Parse(args[0]), args[1], users, args.Length > 3 ? args[3] : "sentry");
            server.Start();
            Console.WriteLine("Listening on {0}", server.listener.Prefixes.First());
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch
                    {
                        return;
                    }
                    try
                    {
                        lock (sync)
                        {
                            Handle(context);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                        context.Response.StatusCode = 500;
                    }
                    try
                    {
                        context.Response.Close();
                    }
                    catch
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var servlet = request.Url.AbsolutePath.Substring(request.Url.AbsolutePath.LastIndexOf('/') + 1);
            Console.WriteLine("{0} {1}", request.HttpMethod, request.Url.PathAndQuery);
            var query = request.QueryString;
            switch (servlet)
            {
                case "AgentXML":
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        body = HttpUtility.UrlDecode(reader.ReadToEnd());
                    }
                    WriteText(context, "text/xml", Agent(XDocument.Parse(body).Root).ToString());
                    break;
                case "SCText":
                    var known = Find(query["sessionid"]);
                    if (known == null)
                    {
                        context.Response.StatusCode = 404;
                    }
                    else
                    {
                        WriteText(context, "text/plain", known.SecurityString);
                    }
                    break;
                case "SCImage":
                    WriteImage(context, ImageSession(query).SecurityString, 160);
                    break;
                case "SCPinPad":
                    var padno = query["padno"] ?? "";
                    var key = padno.Substring(padno.LastIndexOf(':') + 1);
                    var pad = ImageSession(query, true).SecurityString;
                    var position = key.Length == 1 ? pad.IndexOf(key[0]) : -1;
                    WriteImage(context, position < 0 ? "" : ((position + 1) % 10).ToString(), 40);
                    break;
                case "DCMessage":
                    var message = ImageSession(query);
                    Console.WriteLine("Message to {0}: security string {1}", message.User ?? "(unknown user)", message.SecurityString);
                    WriteImage(context, "Message sent", 160);
                    break;
                case "TCImageCall":
                    var push = ImageSession(query);
                    Console.WriteLine("Push to {0} for session {1}", push.User ?? "(unknown user)", push.Id);
                    WriteImage(context, "Push sent", 160);
                    break;
                case "approve":
                    var approved = Find(query["sessionid"]);
                    if (approved == null)
                    {
                        context.Response.StatusCode = 404;
                    }
                    else
                    {
                        approved.Approved = true;
                        WriteText(context, "text/plain", "Approved");
                    }
                    break;
                case "GETOtc":
                    var polled = Find(query["sessionid"]);
                    var reply = polled != null && polled.Approved && polled.Open
                        ? Reply(true, new XElement("OTC", CodeFor(pins[polled.User], polled.SecurityString)))
                        : Reply(false, new XElement("Error", "No response from device"));
                    WriteText(context, "text/xml", reply.ToString());
                    break;
                default:
                    context.Response.StatusCode = 404;
                    break;
            }
        }

        private XElement Agent(XElement request)
        {
            var action = (string)request.Element("action");
            if (action == "ping")
            {
                return Reply(true);
            }
            if ((string)request.Element("secret") != secret)
            {
                return Reply(false, new XElement("Error", "AGENT_ERROR_NO_AUTH: agent secret does not match"));
            }
            var user = (string)request.Element("username") ?? "";
            if (!pins.ContainsKey(user))
            {
                return Reply(false, new XElement("Error", "AGENT_ERROR_NO_USER: " + user));
            }
            switch (action)
            {
                case "existsbyattribute":
                    return Reply(true);
                case "sessionstart":
                    return Reply(true, new XElement("SessionID", StartSession(user).Id));
                case "login":
                case "changepin":
                    var session = sessions.LastOrDefault(s => s.Open && string.Equals(s.User, user, StringComparison.OrdinalIgnoreCase));
                    if (session == null)
                    {
                        return Reply(false, new XElement("Error", "AGENT_ERROR_NO_SESSION"));
                    }
                    session.Open = false;
                    if ((string)request.Element("otc") != CodeFor(pins[user], session.SecurityString))
                    {
                        return Reply(false, new XElement("Error", "AGENT_ERROR_BAD_OTC"));
                    }
                    if (action == "changepin")
                    {
                        var newPin = ((string)request.Element("newotc") ?? "")
                            .Select(c => session.SecurityString.IndexOf(c))
                            .ToList();
                        if (newPin.Count == 0 || newPin.Contains(-1))
                        {
                            return Reply(false, new XElement("Error", "AGENT_ERROR_BAD_NEW_OTC"));
                        }
                        pins[user] = string.Concat(newPin.Select(index => (index + 1) % 10));
                    }
                    return Reply(true);
                default:
                    return Reply(false, new XElement("Error", "AGENT_ERROR_UNKNOWN_ACTION: " + action));
            }
        }

        private static XElement Reply(bool pass, params XElement[] content)
        {
            return new XElement("SASResponse", new XElement("Version", "3.8"), new XElement("Result", pass ? "PASS" : "FAIL"), content);
        }

        private static string CodeFor(string pin, string securityString)
        {
            return string.Concat(pin.Select(digit => securityString[(digit - '0' + 9) % 10]));
        }

        private Session Find(string sessionId)
        {
            return sessions.FirstOrDefault(s => s.Id == sessionId);
        }

        private Session StartSession(string user)
        {
            var session = new Session { Id = Guid.NewGuid().ToString("N"), User = user, SecurityString = RandomString() };
            sessions.Add(session);
            return session;
        }

        /// <summary>
        /// The session named by sessionid, or a new one for a known username (with reuse, the
        /// user's newest open one); anything else gets a throw-away random string, so an image
        /// never tells whether a user exists.
        /// </summary>
        private Session ImageSession(System.Collections.Specialized.NameValueCollection query, bool reuse = false)
        {
            var user = query["username"];
            var session = Find(query["sessionid"]);
            if (session == null && user != null && pins.ContainsKey(user))
            {
                session = (reuse ? sessions.LastOrDefault(s => s.Open && string.Equals(s.User, user, StringComparison.OrdinalIgnoreCase)) : null) ?? StartSession(user);
            }
            return session ?? new Session { SecurityString = RandomString() };
        }

        private static string RandomString()
        {
            var digits = "0123456789".ToList();
            var bytes = new byte[10];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            var result = new StringBuilder();
            for (var i = 0; i < 10; i++)
            {
                var pick = bytes[i] % digits.Count;
                result.Append(digits[pick]);
                digits.RemoveAt(pick);
            }
            return result.ToString();
        }

        private static void WriteText(HttpListenerContext context, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = contentType;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static void WriteImage(HttpListenerContext context, string text, int width)
        {
            using (var image = new Bitmap(width, 40))
            using (var graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 16))
            using (var buffer = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, font, Brushes.Black, 4, 8);
                image.Save(buffer, ImageFormat.Png);
                context.Response.ContentType = "image/png";
                context.Response.OutputStream.Write(buffer.ToArray(), 0, (int)buffer.Length);
            }
        }
    }
}
