/*
 * Handles the one-time-code step for AD FS. BeginAuthentication stores the username from the
 * identity claim in the context under userId and returns the form. TryEndAuthentication reads that
 * name back with the posted otc, checks both through a new SwivelAuthClient, and returns either
 * claims or a fresh form with a message. OnError turns the exception message into a
 * permanent-failure form. Clients and settings are created per call, so the context data is the
 * only state carried between requests.
 */
using System;
using System.Security.Claims;
using System.Net;
using Microsoft.IdentityServer.Web.Authentication.External;

namespace com.cydalix.authprovider
{
  class SwivelAuthProxy : IAuthenticationAdapter
  {
    const String CLAIMS_AUTHENTICATION_METHOD = "http://schemas.microsoft.com/ws/2008/06/identity/claims/authenticationmethod";

    public IAdapterPresentation BeginAuthentication(Claim identityClaim, HttpListenerRequest request, IAuthenticationContext context)
    {
      string username = identityClaim.Value;

      Logger.DefaultLogger.LogDebug("BeginAuthentication for user \"{0}\"", username);
      // TryEndAuthentication reads this key back and treats a missing or null value as no
      // username.
      context.Data["userId"] = username;
      SwivelSettings settings = SwivelSettings.SettingsFromConfiguration;

      // The lookup result is only logged and does not change the returned form, which runs its own
      // check when rendered.
      if (settings.AllowNonSwivelUsers)
      {
        using (SwivelAuthClient client = new SwivelAuthClient(settings))
        {
          bool exists = client.UserExists(username);
          Logger.DefaultLogger.LogDebug("User \"{0}\" {1}", username, (exists ? "exists" : "does not exist"));
        }
      }

      return new SwivelAdapterPresentation(username);
    }

    public bool IsAvailableForUser(Claim identityClaim, IAuthenticationContext context)
    {
      Logger.DefaultLogger.LogDebug("IsAvailableForUser \"{0}\"", identityClaim.Value);
      return true;
    }

    /// <summary>
    /// Called when an error has occurred. This can be ignored if you don’t need to handle errors.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="ex">External authentication exception.</param>
    public IAdapterPresentation OnError(HttpListenerRequest request, ExternalAuthenticationException ex)
    {
      Logger.DefaultLogger.LogError("Error: " + ex.Message);
      Logger.DefaultLogger.LogError("Error: " + ex.StackTrace);
      // Passing true as the failure flag makes the form hide all code-entry fields.
      return new SwivelAdapterPresentation(ex.Message, true);
    }

    public void OnAuthenticationPipelineLoad(IAuthenticationMethodConfigData configData)
    {
    }

    public void OnAuthenticationPipelineUnload()
    {
    }

    /// <summary>
    /// What happens when the OTC request form is submitted
    /// </summary>
    public IAdapterPresentation TryEndAuthentication(
      IAuthenticationContext context, IProofData proofData, HttpListenerRequest request, out Claim[] claims)
    {
      claims = null;
      IAdapterPresentation presentation = null;
      object identity;
      // A missing key or a null value becomes an empty string, which is handled just below.
      string username = context.Data.TryGetValue("userId", out identity) && identity != null ? identity.ToString() : "";
      if (string.IsNullOrEmpty(username))
      {
        Logger.DefaultLogger.LogDebug("TryEndAuthentication: No Username given");
        presentation = new SwivelAdapterPresentation("No Username given", false);
      }
      else
      {
        Logger.DefaultLogger.LogDebug("TryEndAuthentication: username = \"{0}\"", username);
        // An absent otc field is sent to Authenticate as an empty code.
        string otc = proofData.Properties.ContainsKey("otc") ? proofData.Properties["otc"].ToString() : "";
        bool success = Authenticate(username, otc);
        if (success)
        {
          // On success, claims are set and presentation stays null, which ends the step. On
          // failure, claims stay null and the same user gets the form again with a message.
          claims = new Claim[] { new Claim(CLAIMS_AUTHENTICATION_METHOD, SwivelAuthMetadata.AUTHENTICATION_METHOD) };
        }
        else
        {
          presentation = new SwivelAdapterPresentation(username, "Authentication Failed", false);
        }
      }
      return presentation;
    }

    public IAuthenticationAdapterMetadata Metadata
    {
      // Each read creates new metadata, which reloads settings from configuration.
      get { return new SwivelAuthMetadata(); }
    }

    static bool Authenticate(string username, string otc)
    {
      using (SwivelAuthClient client = new SwivelAuthClient())
      {
        // Login receives the adjusted username, an empty second argument and the code, and its
        // return value alone decides the outcome. Error only changes the log text, so a true
        // result with Error set still succeeds.
        if (client.Login(client.AdjustUsername(username), "", otc))
        {
          if (string.IsNullOrEmpty(client.Error))
          {
            Logger.DefaultLogger.LogInfo("Authentication succeeded for user \"{0}\"", username);
          }
          else
          {
            Logger.DefaultLogger.LogInfo("Authentication successful: " + client.Error);
          }
          return true;
        }
        else
        {
          if (string.IsNullOrEmpty(client.Error))
          {
            Logger.DefaultLogger.LogInfo("Authentication failed for user \"{0}\"", username);
          }
          else
          {
            Logger.DefaultLogger.LogInfo("Authentication failed: " + client.Error);
          }
          return false;
        }
      }
    }
  }
}
