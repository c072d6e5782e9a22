using System;
using System.Web;
using System.Web.UI;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// This provides the base web form page for use within the authentication solution.
    /// </summary>
    public abstract class BasePage : Page
    {
        /// <summary>
        /// Page Load occurrs each time the webform is run.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            // The client is disposed only after WriteResponse returns, so subclasses may use it
            // freely but must not keep it.
            using (SwivelAuthClient lClient = new SwivelAuthClient())
            {
                // If 'standby' parameter is passed, over-ride Swivel Standby Setting
                // with value passed. Note that if this too fails a single retry
                // will still be attempted.
                string lStandbyValue = Request["standby"];
                if (!string.IsNullOrWhiteSpace(lStandbyValue))
                {
                    bool lUseStandby;
                    // Only "true" or "false" (any case) are accepted; any other value leaves the
                    // client's standby setting as it was.
                    if (Boolean.TryParse(lStandbyValue, out lUseStandby))
                    {
                        lClient.UseStandby = lUseStandby;
                    }
                }

                string lAdfsUrl = lClient.Settings.AdfsUrl;
                if (!string.IsNullOrEmpty(lAdfsUrl))
                {
                    // The CORS header is sent only when an ADFS URL is configured.
                    Response.AppendHeader("Access-Control-Allow-Origin", lAdfsUrl);
                }

                WriteResponse(lClient);
            } // using
        }

        protected abstract void WriteResponse(SwivelAuthClient client);
    }
}
