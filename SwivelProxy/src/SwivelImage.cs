/*
 * Serves the image from SwivelAuthClient.GetImage for the request's sessionid and username as a
 * JPEG body. BasePage's Page_Load creates the client, applies any standby override and then calls
 * WriteResponse.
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
    /// The Swivel Image is the original image sent by Swivel that is used to phone-home.
    /// </summary>
    public class SwivelImage : BasePage
    {
        protected override void WriteResponse(SwivelAuthClient client)
        {
            int lStatusCode;
            string lSessionId = Request["sessionid"];
            string lUsername = Request["username"];
            Image lSwivelImage = client.GetImage(lSessionId, lUsername, out lStatusCode);
            // The client's status code is passed through unchanged, so a non-200 code gives an
            // empty body and the image is never read.
            Response.StatusCode = lStatusCode;
            if (lStatusCode == (int)HttpStatusCode.OK)
            {
                Response.ContentType = "image/jpg";
                using (Stream lStream = Response.OutputStream)
                {
                    lSwivelImage.Save(lStream, ImageFormat.Jpeg);
                }
            }
        }
    }
}
