/*
 * Describes the provider to AD FS. It declares one OTP authentication method, UPN as the identity
 * claim, and per-language names and descriptions. Settings are loaded once in the constructor.
 * Descriptions and FriendlyNames each build a map with one phrase for every language that
 * AvailableLcids returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.IdentityServer.Web.Authentication.External;

namespace com.cydalix.authprovider
{

  class SwivelAuthMetadata : IAuthenticationAdapterMetadata
  {
    public const string AUTHENTICATION_METHOD = "http://schemas.microsoft.com/ws/2012/12/authmethod/otp";
    public const string CLAIMS_TYPE_UPN = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn";

    readonly SwivelSettings settings;

    public SwivelAuthMetadata()
    {
      settings = SwivelSettings.SettingsFromConfiguration;
    }

    public string[] AuthenticationMethods
    {
      get { return new String[] { AUTHENTICATION_METHOD }; }
    }

    public string[] IdentityClaims
    {
      get { return new String[] { CLAIMS_TYPE_UPN }; }
    }

    public string AdminName
    {
      get { return "CydaLix Authentication Provider"; }
    }

    public int[] AvailableLcids
    {
      // Builds a fresh array from the settings' languages on every read, so each dictionary getter
      // below queries it again.
      get { return settings.GetLanguages().ToArray();
        
      }
    }

    public Dictionary<int, string> Descriptions
    {
      get
      {
        var result = new Dictionary<int, string>();
        foreach(int lcid in AvailableLcids)
        {
          result[lcid] = settings.GetPhrase(lcid, "Description");
        }
        return result;
      }
    }

    public Dictionary<int, string> FriendlyNames
    {
      get {
        var result = new Dictionary<int, string>();
        foreach (int lcid in AvailableLcids)
        {
          result[lcid] = settings.GetPhrase(lcid, "Friendly Name");
        }
        return result;
      }
    }

    /// <summary>
    /// Because this is true, AD FS supplies the UPN claim that BeginAuthentication reads.
    /// </summary>
    public bool RequiresIdentity
    {
      get { return true; }
    }
  }
}
