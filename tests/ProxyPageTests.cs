using System.Drawing;
using System.Net;
using System.Resources;
using com.cydalix.authprovider;
using Xunit;

namespace Security.Tests
{
    [Collection("hosts")]
    public class ProxyPageTests
    {
        private readonly ProxyFixture proxy;
        private readonly SwivelSettings settings;

        public ProxyPageTests(ProxyFixture proxy)
        {
            this.proxy = proxy;
            settings = ServerFixture.Settings(proxy.PrimaryPort, proxy.StandbyPort);
        }

        private string SecurityString(string sessionId, bool standby = false)
        {
            // Asks the primary, or the standby when standby is true, for the session's security
            // string. WebException is thrown if the request fails, which the standby test relies
            // on.
            return new WebClient().DownloadString(settings.GetServletAddress("SCText", standby) + "?sessionid=" + sessionId);
        }

        [Fact]
        public void SessionPageCachesTheStringForThePinpad()
        {
            var sessionId = proxy.GetText("/swivel_session.aspx?username=alice");
            var text = SecurityString(sessionId);
            // Loads the Digit0 to Digit9 images from the resources of the assembly that holds
            // SwivelPinpad.
            var digits = new ResourceManager("com.cydalix.authprovider.Properties.Resources", typeof(SwivelPinpad).Assembly);

            for (var key = 0; key < 10; key++)
            {
                // A key shows the digit one past its position in the string, wrapping 10 to 0. For
                // example, if the text is "3071924586" and key is 7, '7' is at index 2, so digit 3
                // is expected. A key that is absent gives IndexOf -1 and so digit 0.
                var shown = (text.IndexOf((char)('0' + key)) + 1) % 10;
                // The "P:" form of padno is checked against a session made through the proxy's
                // session page.
                var image = ProxyFixture.GetImage(proxy.ProxyUrl + "/swivel_pinpad.aspx?sessionid=" + sessionId + "&padno=P:" + key);
                ProxyFixture.AssertSameImage((Image)digits.GetObject("Digit" + shown), image);
            }
        }

        [Fact]
        public void PinpadAsksTheServerWithoutACachedString()
        {
            string sessionId;
            // A session started directly with the client library, never through the proxy's
            // session page.
            using (var client = new SwivelAuthClient(settings, false, false))
            {
                sessionId = client.StartSession("alice");
            }
            var cached = proxy.GetText("/swivel_session.aspx?username=alice");

            // With the "P:" prefix, the proxy's image for the direct session must equal the
            // server's own pad image.
            ProxyFixture.AssertSameImage(ProxyFixture.GetImage(settings.GetServletAddress("SCPinPad") + "?sessionid=" + sessionId + "&padno=P:7"),
                ProxyFixture.GetImage(proxy.ProxyUrl + "/swivel_pinpad.aspx?sessionid=" + sessionId + "&padno=P:7"));
            // Without the prefix, the proxy must also match the server, here for the session made
            // through the proxy.
            ProxyFixture.AssertSameImage(ProxyFixture.GetImage(settings.GetServletAddress("SCPinPad") + "?sessionid=" + cached + "&padno=7"),
                ProxyFixture.GetImage(proxy.ProxyUrl + "/swivel_pinpad.aspx?sessionid=" + cached + "&padno=7"));
            // When padno is left out, the proxy answers with a 1×1 image.
            Assert.Equal(new Size(1, 1), ProxyFixture.GetImage(proxy.ProxyUrl + "/swivel_pinpad.aspx?sessionid=" + cached).Size);
        }

        [Theory]
        [InlineData("/swivel_image.aspx")]
        [InlineData("/swivel_message.aspx")]
        [InlineData("/swivel_push.aspx")]
        public void ImagePagesReturnTheServersImage(string page)
        {
            var sessionId = proxy.GetText("/swivel_session.aspx?username=alice");
            // The queries are a session id, a known user and "mallory", who is not in
            // ServerFixture.Users. Each must still give an image wider than one pixel.
            foreach (var query in new[] { "?sessionid=" + sessionId, "?username=alice", "?username=mallory" })
            {
                using (var response = proxy.Get(page + query))
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Equal("image/jpg", response.ContentType);
                    Assert.Equal(ProxyFixture.AdfsUrl, response.Headers["Access-Control-Allow-Origin"]);
                    Assert.True(new Bitmap(response.GetResponseStream()).Width > 1);
                }
            }
        }

        [Fact]
        public void PushResponsePassesAfterApproval()
        {
            var sessionId = proxy.GetText("/swivel_session.aspx?username=alice");
            // The push page is requested first. Before approval, the response page must report
            // FAIL.
            proxy.GetText("/swivel_push.aspx?sessionid=" + sessionId);
            Assert.Contains("<Result>FAIL</Result>", proxy.GetText("/swivel_push_response.aspx?sessionid=" + sessionId));

            new WebClient().DownloadString(settings.GetServletAddress("approve") + "?sessionid=" + sessionId);
            var response = proxy.GetText("/swivel_push_response.aspx?sessionid=" + sessionId);
            Assert.Contains("<Result>PASS</Result>", response);
            // After approval, the OTC must equal what alice's PIN "1234" gives through CodeFor
            // against the session's security string.
            Assert.Contains("<OTC>" + ServerFixture.CodeFor("1234", SecurityString(sessionId)) + "</OTC>", response);
        }

        [Fact]
        public void StandbyParameterSendsTheRequestToTheStandby()
        {
            // With standby=true the session is opened on the standby, so only the standby returns
            // a 10-character string and the primary request throws.
            var sessionId = proxy.GetText("/swivel_session.aspx?username=alice&standby=true");
            Assert.Equal(10, SecurityString(sessionId, true).Length);
            Assert.Throws<WebException>(() => SecurityString(sessionId));
        }
    }
}
