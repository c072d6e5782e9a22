using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Drawing.Imaging;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// The pinpad is the control that leverages the dynamic authentication solution from Swivel.
    /// </summary>
    public class SwivelPinpad : BasePage
    {
        /// <summary>
        /// Write the response image based on the parameters from the reqest.
        /// </summary>
        /// <param name="client"></param>
        protected override void WriteResponse(SwivelAuthClient client)
        {
            Image lPinpadImage;
            string lKeypadPositionList = Request["padno"];

            // The status stays 200 on the blank and local paths; only the remote client calls
            // change it.
            const int HTTP_OK = 200;
            int lStatusCode = HTTP_OK;

            // In the event that the keypad position list is empty, don't bother with any external calls
            // and simply use the blank pinpad.
            if (string.IsNullOrEmpty(lKeypadPositionList))
            {
                // An empty padno makes no external call and still returns a 200 with the blank
                // image.
                lPinpadImage = SwivelAuthClient.BlankPinpadImage;
            }
            else
            {
                // We have two ways of calling this control. The first is based on the session ID, and
                // always should be used once the session is setup.
                string lSessionId = Request["sessionid"];
                if (string.IsNullOrEmpty(lSessionId))
                {
                    // Here we don't have a session ID, so we must assume it is the initial call from
                    // the client to see if the pinpad shoulld be used.
                    string lUsername = Request["username"];
                    if (string.IsNullOrEmpty(lUsername))
                    {
                        lPinpadImage = SwivelAuthClient.BlankPinpadImage;
                    }
                    else
                    {
                        lPinpadImage = client.GetPinpadImageForUsername(lUsername, lKeypadPositionList,
                            out lStatusCode);
                    }
                }
                else
                {
                    // At this point, we have a session ID and we can handle this automatically, as
                    // we will have the security-string available to us.

                    // As an optimisation, we will first get the character from our internal
                    // session manager, and if it doesn't work we should locally create it.
                    SessionManager lSessionManager = SessionManager.Instance;

                    // At this point we are going to assume the worst-case, which is that the 
                    // local storage fails us and the sync must be performed with the Swivel
                    // server. Naturally, we will try and work any local data before hanging
                    // up the phone.
                    lPinpadImage = null;

                    // If the local manager has something stored, we can complete this quickly
                    // and efficiently, plus without network overhead.
                    if (lSessionManager.HasSession(lSessionId))
                    { 
                        // For the local lookup, padno is expected as "prefix:position". A missing
                        // colon or an empty prefix skips the local cache and falls through to the
                        // remote query.
                        int lIndex = lKeypadPositionList.IndexOf(":");
                        if (lIndex > 0)
                        {
                            // Only the text after the first colon is searched for in the stored
                            // security string.
                            lPinpadImage = SessionManager.Instance.GetImage(lSessionId, lKeypadPositionList.Substring(lIndex + 1));
                        }
                    }

                    // In the event that the local data was inadequate to support the user's request,
                    // we must revert to a remote query.
                    if (lPinpadImage == null)
                    {
                        // The remote call receives the full padno value and sets the status code
                        // used below.
                        lPinpadImage = client.GetPinpadImageForSessionId(lSessionId, lKeypadPositionList,
                        out lStatusCode);
                    }
                }
            }



            // The status must be set before anything is written to the body. For any status other
            // than 200, no body is written.
            Response.StatusCode = lStatusCode;

            if (lStatusCode == HTTP_OK)
            {
                Response.ContentType = "image/png";
                // Disposing the output stream closes it once the PNG has been written.
                using (Stream lStream = Response.OutputStream)
                {
                    lPinpadImage.Save(lStream, ImageFormat.Png);
                }
            }
        }
    }
}
