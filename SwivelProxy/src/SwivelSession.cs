/*
 * Opens a session for the requested username and writes its ID as the plain body. It also stores
 * the session's security string in SessionManager, so SwivelPinpad can build digits locally.
 */
using System.Drawing.Text;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Drawing.Imaging;

namespace com.cydalix.authprovider
{
    public class SwivelSession : BasePage
    {
        protected override void WriteResponse(SwivelAuthClient client)
        {
            string lSessionId = client.StartSession(Request["username"], true);
            if (!string.IsNullOrEmpty(lSessionId)){
                int lStatusCode;
                var lSecStr = client.GetSCText(lSessionId, out lStatusCode);
                // The string is cached only on a 200 with non-empty text. Otherwise pinpad
                // requests for this session fall back to a remote query.
                if (lStatusCode == (int)HttpStatusCode.OK && (!string.IsNullOrEmpty(lSecStr))) {
                    SessionManager.Instance.AddSession(lSessionId, lSecStr);
                }
                Response.Write(lSessionId);
            }
        }
    }
}
