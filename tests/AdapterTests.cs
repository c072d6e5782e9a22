/*
 * Drives the authentication adapter through the interface AD FS calls, creating it from its
 * assembly-qualified type name. Each test passes one AuthenticationContext first to
 * BeginAuthentication, which stores the user, and then to TryEndAuthentication together with a
 * one-time code. The code comes from a session opened through the proxy pages, whose security
 * string is read from the primary server and turned into a code for the user's PIN. One test
 * changes the cached settings and sets them back in finally.
 */
using System;
using System.Net;
using System.Security.Claims;
using AdfsHost;
using com.cydalix.authprovider;
using Microsoft.IdentityServer.Web.Authentication.External;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The adapter as AD FS (and stubs/AdfsHost) creates it, by its type name, with swivel.config
    /// pointing at the server stand-ins and the proxy pages.
    /// </summary>
    [Collection("hosts")]
    public class AdapterTests
    {
        private const string UpnClaim = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn";
        private readonly ProxyFixture proxy;
        /// <summary>
        /// GetType with throwOnError true makes construction of the test class fail outright if the
        /// type or assembly cannot be found, instead of leaving a null adapter.
        /// </summary>
        private readonly IAuthenticationAdapter adapter = (IAuthenticationAdapter)Activator.CreateInstance(
            Type.GetType("com.cydalix.authprovider.SwivelAuthProxy, SwivelAuthProvider", true));

        public AdapterTests(ProxyFixture proxy)
        {
            this.proxy = proxy;
        }

        private IAdapterPresentationForm Begin(string user, AuthenticationContext context)
        {
            return (IAdapterPresentationForm)adapter.BeginAuthentication(new Claim(UpnClaim, user), null, context);
        }

        private IAdapterPresentation End(AuthenticationContext context, string otc, out Claim[] claims)
        {
            var proof = new ProofData();
            if (otc != null)
            {
                proof.Properties["otc"] = otc;
            }
            return adapter.TryEndAuthentication(context, proof, null, out claims);
        }

        private string CodeForNewSession(string user, string pin)
        {
            // The session is opened through the proxy page, and its security string is then read
            // straight from the primary's SCText servlet, so both calls must reach the same
            // server.
            var sessionId = proxy.GetText("/swivel_session.aspx?username=" + user);
            var settings = ServerFixture.Settings(proxy.PrimaryPort);
            return ServerFixture.CodeFor(pin, new WebClient().DownloadString(settings.GetServletAddress("SCText") + "?sessionid=" + sessionId));
        }

        [Fact]
        public void BeginAuthenticationGivesTheUsersForm()
        {
            var context = new AuthenticationContext();
            var page = Begin("alice", context);

            // The 'userId' entry that BeginAuthentication writes is what TryEndAuthentication uses
            // later; 1033 is LCID 0x409, one of the locales the metadata lists.
            Assert.Equal("alice", context.Data["userId"]);
            Assert.Equal("CydaLix Authentication", page.GetPageTitle(1033));
            var html = page.GetFormHtml(1033);
            Assert.Contains("name='Context' value='%Context%'", html);
            Assert.Contains("name='userId' value='alice'", html);
            Assert.Contains("id='otc'", html);
        }

        [Fact]
        public void TryEndAuthenticationChecksTheCode()
        {
            var context = new AuthenticationContext();
            Begin("alice", context);

            // A null result means success with no further page, and the single claim is the OTP
            // method that Metadata also lists.
            Assert.Null(End(context, CodeForNewSession("alice", "1234"), out var claims));
            Assert.Equal("http://schemas.microsoft.com/ws/2012/12/authmethod/otp", Assert.Single(claims).Value);

            // A new session is opened before the wrong code, so '0000' is checked against a
            // current security string; the failed attempt returns the form again with an otc
            // field.
            CodeForNewSession("alice", "1234");
            var again = (IAdapterPresentationForm)End(context, "0000", out claims);
            Assert.Null(claims);
            Assert.Contains("<p>Authentication Failed</p>", again.GetFormHtml(1033));
            Assert.Contains("id='otc'", again.GetFormHtml(1033));

            // A new context has no userId, so the adapter answers with a no-username page.
            var noUser = (IAdapterPresentationForm)End(new AuthenticationContext(), "0000", out claims);
            Assert.Contains("No Username given", noUser.GetFormHtml(1033));
        }

        [Fact]
        public void UnknownUserWhenNonSwivelUsersAreAllowed()
        {
            // The flag is changed on the object from SettingsFromConfiguration and cleared in
            // finally, so a failed assertion cannot leave unknown users allowed for later tests.
            var settings = SwivelSettings.SettingsFromConfiguration;
            Claim[] claims;
            try
            {
                settings.AllowNonSwivelUsers = true;
                var context = new AuthenticationContext();
                var html = Begin("mallory", context).GetFormHtml(1033);
                Assert.Contains("name='Context' value='%Context%'", html);
                Assert.DoesNotContain("id='otc'", html);
                Assert.Contains("No further authentication required", html);
                Assert.Null(End(context, null, out claims));
                Assert.Single(claims);
            }
            finally
            {
                settings.AllowNonSwivelUsers = false;
            }

            // Once the flag is cleared, the same unknown user gets a page back and no claims, even
            // with a code.
            var refused = new AuthenticationContext();
            Begin("mallory", refused);
            Assert.NotNull(End(refused, "1234", out claims));
            Assert.Null(claims);
        }

        [Fact]
        public void MetadataDescribesTheProvider()
        {
            var metadata = adapter.Metadata;
            Assert.Equal(new[] { "http://schemas.microsoft.com/ws/2012/12/authmethod/otp" }, metadata.AuthenticationMethods);
            Assert.Equal(new[] { UpnClaim }, metadata.IdentityClaims);
            Assert.True(metadata.RequiresIdentity);
            Assert.Equal(new[] { 0, 0x409, 0x809 }, metadata.AvailableLcids);
            Assert.Equal("CydaLix", metadata.FriendlyNames[0x809]);
            Assert.Equal("CydaLix Authentication Provider", metadata.Descriptions[0x409]);
        }

        [Fact]
        public void OnErrorShowsOnlyTheMessage()
        {
            var page = (IAdapterPresentationForm)adapter.OnError(null, new ExternalAuthenticationException("Server gone"));
            var html = page.GetFormHtml(1033);
            Assert.Contains("<p>Server gone</p>", html);
            Assert.Contains("No further authentication required", html);
            Assert.DoesNotContain("name='Context'", html);
        }

        [Fact]
        public void PreRenderAllowsTheLocalProxy()
        {
            // The content-security-policy has to list the proxy origin, because otherwise the
            // browser blocks the page script from loading images from the proxy's image page.
            var html = Begin("alice", new AuthenticationContext()).GetFormPreRenderHtml(1033);
            Assert.Contains("<meta http-equiv=\"content-security-policy\" content=\"default-src 'self' " + proxy.ProxyUrl + " 'unsafe-inline' 'unsafe-eval'\">", html);
            Assert.Contains("InitializeSwivelSettings(\"" + proxy.ProxyUrl + "/swivel_image.aspx\"", html);
        }
    }
}
