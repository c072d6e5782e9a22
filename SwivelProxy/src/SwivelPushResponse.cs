/*
 * Polls for the user's One Touch reply. The text from SwivelAuthClient.GetOneTouchResponse is
 * returned as an XML body when the status is 200, and is only logged otherwise.
 */
using System;
using System.Drawing.Text;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Drawing.Imaging;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// Push Response is used to see if the user has elected to respond via the One Touch system.
    /// </summary>
    public class SwivelPushResponse : BasePage
    {
        protected override void WriteResponse(SwivelAuthClient client)
        {
            // Any exception here is logged with its stack trace and answered with a plain error
            // text. The status code stays as it was when the exception was thrown.
            try
            {
                int lStatusCode;
                string lSessionId = Request["sessionid"];
                Logger.DefaultLogger.LogDebug(
                    "One Touch Response initialised for session ID {0}", lSessionId);

                string lCheckStatus = client.GetOneTouchResponse(lSessionId, out lStatusCode);

                // The client's status code is passed through, so on a non-200 code the caller gets
                // an empty body while the message goes only to the debug log.
                Response.StatusCode = lStatusCode;

                if (lStatusCode == (int)HttpStatusCode.OK)
                {

                    Response.ContentType = "text/xml";
                    Response.Write(lCheckStatus);
                    Logger.DefaultLogger.LogDebug("One Touch Response: {0}", lCheckStatus);
                }
                else
                {
                    Logger.DefaultLogger.LogDebug(
                        "Swivel Server returned status code {0}, message {1}", lStatusCode, lCheckStatus);
                }

            }
            catch (Exception ex)
            {
                Logger.DefaultLogger.LogError("Error in One Touch: {0}\n{1}", ex.Message, ex.StackTrace);
                Response.Write("Error in One Touch");
            }
        }
    }
}
