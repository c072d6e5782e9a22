/*
 * Starts a One Touch check by sending the image from SwivelAuthClient.GetOneTouch as a JPEG, then
 * logging the session ID. The client comes from BasePage's Page_Load.
 */
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Drawing.Imaging;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// One Touch is a way of sending an image to a user's mobile phone so that it can be verified.
    /// </summary>
    public class SwivelPush : BasePage
    {
        protected override void WriteResponse(SwivelAuthClient client)
        {
            int lStatusCode;
            string lSessionId = Request["sessionid"];
            string lUsername = Request["username"];
            // The using block disposes the returned image once the response is handled, whatever
            // the status code.
            using (Image lOneTouchImage = client.GetOneTouch(lSessionId, lUsername, out lStatusCode))
            {
                Response.StatusCode = lStatusCode;
                if (lStatusCode == (int)HttpStatusCode.OK)
                {
                    Response.ContentType = "image/jpg";
                    using (Stream lStream = Response.OutputStream)
                    {
                        lOneTouchImage.Save(lStream, ImageFormat.Jpeg);
                    }

                    // This entry is logged only after the image has been saved to the response, so
                    // it is skipped for any non-200 code.
                    Logger.DefaultLogger.LogDebug(
                        "One Touch started for session ID {0}", lSessionId);
                }
            }
        }
    }
}
