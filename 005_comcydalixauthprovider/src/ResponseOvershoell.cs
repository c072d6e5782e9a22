namespace com.cydalix.authprovider {

  using System;
  using System.Drawing.Imaging;
  using System.IO;
  using System.Web.UI;

  public abstract class BasePage : Page {

    protected abstract void WriteResponse(SwivelAuthClient client);

    protected void Page_Load(object sender, EventArgs e) {
      using (SwivelAuthClient client = new SwivelAuthClient()) {
        String standbyStr = Request["standby"];
        bool standby;
        if (!string.IsNullOrWhiteSpace(standbyStr) && Boolean.TryParse(standbyStr, out standby)) {
          client.UseStandby = standby;
        }

        string adfsUrl = client.Settings.AdfsUrl;
        if (!String.IsNullOrEmpty(adfsUrl)) {
          Response.AppendHeader("Access-Control-Allow-Origin", adfsUrl);
        }

        this.WriteResponse(client);
      }
    }
  }

  public class SwivelPushResponse : BasePage {
    protected override void WriteResponse(SwivelAuthClient client) {
      // Extract requested parameters
      int httpStatus = 200;

      try {
        String sessionId = Request["sessionid"];
        Logger.DefaultLogger.LogDebug("One Touch Response initialised for session ID {0}", sessionId);
        String response = client.GetOneTouchResponse(sessionId, out httpStatus);
        this.Response.StatusCode = httpStatus;
        if (httpStatus == 200) {
          Response.ContentType = "text/xml";
          this.Response.Write(response);
          Logger.DefaultLogger.LogDebug("One Touch Response: {0}", response);
        } else {
          Logger.DefaultLogger.LogDebug("Swivel Server returned status code {0}, message {1}", httpStatus, response);
        }
      } catch (System.Exception ex2) {
        Logger.DefaultLogger.LogDebug("Error in One Touch: {0}\n{1}", ex2.Message, ex2.StackTrace);
        this.Response.Write("Error in One Touch");
      }
    }
  }

  public class SwivelPush : BasePage {
    protected override void WriteResponse(SwivelAuthClient client) {
      int httpStatus = 200;

      // Extract requested parameters
      String sessionId = Request["sessionid"];
      String username = Request["username"];
      var pushCodeImg = client.GetOneTouch(sessionId, username, out httpStatus);
      Response.StatusCode = httpStatus;
      if (httpStatus == 200) {
        Response.ContentType = "image/jpg";
        using (Stream output = Response.OutputStream) {
          pushCodeImg.Save(output, ImageFormat.Jpeg);
        }
        Logger.DefaultLogger.LogDebug("One Touch started for session ID {0}", sessionId);
      }
    }
  }

  public class SwivelMessage : BasePage {
    protected override void WriteResponse(SwivelAuthClient client) {
      int httpStatus = 200;

      // Extract requested parameters
      String sessionId = Request["sessionid"];
      String username = Request["username"];
      var messageImg = client.GetMessage(sessionId, username, out httpStatus);

      this.Response.StatusCode = httpStatus;
      if (httpStatus == 200) {
        this.Response.ContentType = "image/jpg";
        using (Stream output = this.Response.OutputStream) {
          messageImg.Save(output, ImageFormat.Jpeg);
        }
      }
    }
  }

  public class SwivelImage : BasePage {
    protected override void WriteResponse(SwivelAuthClient client) {
      // Extract requested parameters
      int httpStatus;

      String sessionId = Request["sessionid"];
      String username = Request["username"];

      var image = client.GetImage(sessionId, username, out httpStatus);
      this.Response.StatusCode = httpStatus;
      if (httpStatus == 200) {
        this.Response.ContentType = "image/jpg";
        using (Stream output = this.Response.OutputStream) {
          image.Save(output, ImageFormat.Jpeg);
        }
      }
    }
  }

  public class SwivelPinpad : BasePage {
    protected override void WriteResponse(SwivelAuthClient client) {
      var httpStatus = 200;

      // Extract requested parameters
      string padno = this.Request["padno"];
      System.Drawing.Image padImage;
      if (String.IsNullOrEmpty(padno)) {
        padImage = SwivelAuthClient.BlankPinpadImage;
      } else {
        var sessionId = this.Request["sessionid"];
        if (string.IsNullOrEmpty(sessionId)) {
          var username = this.Request["username"];
          if (string.IsNullOrEmpty(username)) { padImage = SwivelAuthClient.BlankPinpadImage; } 
          else { padImage = client.GetPinpadImageForUsername(username, padno, out httpStatus); }
        } else { padImage = client.GetPinpadImageForSessionId(sessionId, padno, out httpStatus); }
      }

      this.Response.StatusCode = httpStatus;
      if (httpStatus == 200) {
        this.Response.ContentType = "image/png";
        using (Stream output = this.Response.OutputStream) {
          padImage.Save(output, ImageFormat.Png);
        }
      }
    }
  }

  public class SwivelSession : BasePage {
    protected override void WriteResponse(SwivelAuthClient client) {
      String username = Request["username"];
      string response = client.StartSession(username, true);
      Response.Write(response);
    }
  }
}
