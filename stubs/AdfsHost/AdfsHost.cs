// Stand-in for AD FS, the host of an external authentication adapter, doing AD FS's part and no
// more: it loads the adapter by the assembly-qualified type name given on its command line (as AD
// FS registration does), reads its Metadata and calls OnAuthenticationPipelineLoad; for
// "GET /login?user=UPN" (the first login step done, the user's UPN claim given in the URL) it calls
// IsAvailableForUser and BeginAuthentication and shows the presentation as an HTML page; the
// posted form goes to TryEndAuthentication, which returns the claims or a page to show again; an
// ExternalAuthenticationException shows OnError's page. "GET /metadata" lists the metadata.
// Usage: AdfsHost.exe PORT "com.cydalix.authprovider.SwivelAuthProxy, SwivelAuthProvider"
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Text;
using System.Web;
using Microsoft.IdentityServer.Web.Authentication.External;

namespace AdfsHost
{
    public class AuthenticationContext : IAuthenticationContext
    {
        public Dictionary<string, object> Data { get; } = new Dictionary<string, object>();
    }

    public class ProofData : IProofData
    {
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }

    public class MethodConfigData : IAuthenticationMethodConfigData
    {
    }

    public static class Program
    {
        private static IAuthenticationAdapter adapter;
        private static IAuthenticationAdapterMetadata metadata;
        private static readonly Dictionary<string, AuthenticationContext> contexts = new Dictionary<string, AuthenticationContext>();

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: AdfsHost.exe PORT \"Namespace.Type, Assembly\"");
                Environment.Exit(2);
            }
            adapter = (IAuthenticationAdapter)Activator.CreateInstance(Type.GetType(args[1], true));
            metadata = adapter.Metadata;
            // AD FS passes OnAuthenticationPipelineLoad config data whose Data stream holds the
            // configuration file given when the adapter is registered, and it calls
            // OnAuthenticationPipelineUnload when it unloads the adapter. This stub passes a
            // MethodConfigData that carries nothing, and it never calls
            // OnAuthenticationPipelineUnload.
            adapter.OnAuthenticationPipelineLoad(new MethodConfigData());

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("AD FS stand-in on http://127.0.0.1:{0}/login?user=USER", args[0]);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            Console.WriteLine("{0} {1}", request.HttpMethod, request.Url.PathAndQuery);
            string page;
            if (request.Url.AbsolutePath == "/metadata")
            {
                page = MetadataPage();
            }
            else if (request.Url.AbsolutePath != "/login")
            {
                response.StatusCode = 404;
                return;
            }
            else if (request.HttpMethod == "POST")
            {
                page = End(request);
            }
            else
            {
                page = Begin(request);
            }
            var bytes = Encoding.UTF8.GetBytes(page);
            response.ContentType = "text/html; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static string Begin(HttpListenerRequest request)
        {
            var claim = new Claim(metadata.IdentityClaims[0], request.QueryString["user"] ?? "");
            var contextId = Guid.NewGuid().ToString("N");
            var context = contexts[contextId] = new AuthenticationContext();
            IAdapterPresentation presentation;
            try
            {
                if (!adapter.IsAvailableForUser(claim, context))
                {
                    // When IsAvailableForUser returns false, AD FS leaves this method out of the
                    // ones it offers the user. The stub only shows this fixed page.
                    return "<html><body>The method is not available for this user.</body></html>";
                }
                presentation = adapter.BeginAuthentication(claim, request, context);
            }
            catch (ExternalAuthenticationException ex)
            {
                presentation = adapter.OnError(request, ex);
            }
            return Render(request, presentation, contextId);
        }

        private static string End(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            var contextId = form["Context"] ?? "";
            if (!contexts.TryGetValue(contextId, out var context))
            {
                return "<html><body>Unknown context.</body></html>";
            }
            var proof = new ProofData();
            foreach (var key in form.AllKeys.Where(key => key != null))
            {
                proof.Properties[key] = form[key];
            }
            IAdapterPresentation presentation;
            Claim[] claims;
            try
            {
                presentation = adapter.TryEndAuthentication(context, proof, request, out claims);
            }
            catch (ExternalAuthenticationException ex)
            {
                presentation = adapter.OnError(request, ex);
                claims = null;
            }
            if (presentation != null)
            {
                return Render(request, presentation, contextId);
            }
            // AD FS would issue the returned claims into its token. The stub only lists them.
            contexts.Remove(contextId);
            return "<html><head><title>Authenticated</title></head><body><h1>Authenticated</h1><ul>"
                + string.Concat((claims ?? new Claim[0]).Select(c => "<li>" + HttpUtility.HtmlEncode(c.Type + " = " + c.Value) + "</li>"))
                + "</ul></body></html>";
        }

        /// <summary>
        /// AD FS puts the form HTML into its own themed sign-in page. Here it goes into a bare
        /// page, and a presentation that is not an IAdapterPresentationForm gives an empty body.
        /// </summary>
        private static string Render(HttpListenerRequest request, IAdapterPresentation presentation, string contextId)
        {
            var lcid = Lcid(request);
            var form = presentation as IAdapterPresentationForm;
            return "<!DOCTYPE html><html><head><meta charset='utf-8'/><title>" + HttpUtility.HtmlEncode(presentation.GetPageTitle(lcid)) + "</title>\n"
                + (form == null ? "" : form.GetFormPreRenderHtml(lcid))
                + "</head><body>\n"
                + (form == null ? "" : form.GetFormHtml(lcid).Replace("%Context%", contextId).Replace("%AuthMethod%", metadata.AuthenticationMethods[0]))
                + "\n</body></html>";
        }

        private static int Lcid(HttpListenerRequest request)
        {
            try
            {
                return new CultureInfo(request.UserLanguages[0].Split(';')[0]).LCID;
            }
            catch
            {
                return 1033;
            }
        }

        private static string MetadataPage()
        {
            var page = new StringBuilder("<html><head><title>" + HttpUtility.HtmlEncode(metadata.AdminName) + "</title></head><body>");
            page.AppendFormat("<h1>{0}</h1>", HttpUtility.HtmlEncode(metadata.AdminName));
            page.AppendFormat("<p>Authentication methods: {0}</p>", HttpUtility.HtmlEncode(string.Join(", ", metadata.AuthenticationMethods)));
            page.AppendFormat("<p>Identity claims: {0}</p>", HttpUtility.HtmlEncode(string.Join(", ", metadata.IdentityClaims)));
            page.AppendFormat("<p>Requires identity: {0}</p><table><tr><th>LCID</th><th>Friendly name</th><th>Description</th></tr>", metadata.RequiresIdentity);
            var names = metadata.FriendlyNames;
            var descriptions = metadata.Descriptions;
            foreach (var lcid in metadata.AvailableLcids)
            {
                page.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>", lcid,
                    HttpUtility.HtmlEncode(names[lcid]), HttpUtility.HtmlEncode(descriptions[lcid]));
            }
            return page.Append("</table></body></html>").ToString();
        }
    }
}
