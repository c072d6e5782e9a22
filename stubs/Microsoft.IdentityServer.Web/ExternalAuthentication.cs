// Stand-in for AD FS (Microsoft.IdentityServer.Web): the external-authentication API that the
// adapter in SwivelAuthProvider implements, with only the members that it implements or calls.
// AD FS itself hands these types in; here the host in stubs/AdfsHost does.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Claims;

namespace Microsoft.IdentityServer.Web.Authentication.External
{
    public interface IAuthenticationAdapter
    {
        IAuthenticationAdapterMetadata Metadata { get; }
        IAdapterPresentation BeginAuthentication(Claim identityClaim, HttpListenerRequest request, IAuthenticationContext context);
        bool IsAvailableForUser(Claim identityClaim, IAuthenticationContext context);
        void OnAuthenticationPipelineLoad(IAuthenticationMethodConfigData configData);
        void OnAuthenticationPipelineUnload();
        IAdapterPresentation OnError(HttpListenerRequest request, ExternalAuthenticationException ex);
        IAdapterPresentation TryEndAuthentication(IAuthenticationContext context, IProofData proofData, HttpListenerRequest request, out Claim[] claims);
    }

    public interface IAuthenticationAdapterMetadata
    {
        string AdminName { get; }
        string[] AuthenticationMethods { get; }
        int[] AvailableLcids { get; }
        Dictionary<int, string> Descriptions { get; }
        Dictionary<int, string> FriendlyNames { get; }
        string[] IdentityClaims { get; }
        bool RequiresIdentity { get; }
    }

    public interface IAdapterPresentation
    {
        string GetPageTitle(int lcid);
    }

    public interface IAdapterPresentationForm : IAdapterPresentation
    {
        string GetFormHtml(int lcid);
        string GetFormPreRenderHtml(int lcid);
    }

    /// <summary>
    /// AD FS's IAuthenticationContext also has ActivityId, ContextId and Lcid. This stub has only
    /// Data.
    /// </summary>
    public interface IAuthenticationContext
    {
        Dictionary<string, object> Data { get; }
    }

    public interface IProofData
    {
        IDictionary<string, object> Properties { get; }
    }

    /// <summary>
    /// AD FS's version has a Data stream with the adapter's configuration file. This stub's version
    /// is empty.
    /// </summary>
    public interface IAuthenticationMethodConfigData
    {
    }

    public class ExternalAuthenticationException : Exception
    {
        public ExternalAuthenticationException(string message) : base(message)
        {
        }
    }
}
