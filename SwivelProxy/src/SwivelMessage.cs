/*
 * Returns the one-time message image from SwivelAuthClient.GetMessage as a JPEG, using the client
 * that BasePage's Page_Load creates and disposes around this call.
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
    /// The Swivel Message is a one-time image you can send in a message.
    /// </summary>
    public class SwivelMessage : BasePage
    {
        protected override void WriteResponse(SwivelAuthClient client)
        {
            int lStatusCode;
            string lSessionId = Request["sessionid"];
            string lUsername = Request["username"];
            Image lMessageImage = client.GetMessage(lSessionId, lUsername, out lStatusCode);
            // The client's status code becomes the response status, and only a 200 leads to the
            // image being written.
            Response.StatusCode = lStatusCode;
            if (lStatusCode == (int)HttpStatusCode.OK)
            {
                Response.ContentType = "image/jpg";
                using (Stream lStream = Response.OutputStream)
                {
                    lMessageImage.Save(lStream, ImageFormat.Jpeg);
                }
            }
        }
    }
}
