using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal static class CloudFactoryAPI
  {
    private static string Resource => Brironix.CloudFactory.Shared.GUI.Configuration.ApiType == Brironix.CloudFactory.Shared.GUI.ApiType.Staging ? "https://service-staging.example" : "https://service.example";

    private static string ServiceUri => Brironix.CloudFactory.Shared.ProxyClient.ProxyClient.TranslateUri(CloudFactoryAPI.Resource);

    private static string AuthenticationUri => CloudFactoryAPI.ServiceUri + "/connect/token";

    private static string MainUri => CloudFactoryAPI.ServiceUri + "/api/";

    private static APIApplication ThisApplication { get; set; }

    public static WebRequestResult TryToLoginWith(
      string emailAddress,
      SecureString password)
    {
      return CloudFactoryAPI.WebRequestResultFrom((Func<HttpResponseMessage>) (() => CloudFactoryAPI.AuthenticationEndpointResponseFor(emailAddress, password)), (Action<HttpResponseMessage>) (response =>
      {
        CloudFactoryAuth auth = Brironix.CloudFactory.Shared.GUI.Configuration.Json.Deserialize<CloudFactoryAuth>(response.Content.ReadAsStringAsync().Result);
        Brironix.CloudFactory.Shared.GUI.Configuration.LoginReaction(emailAddress, password, auth);
      }));
    }

    private static HttpResponseMessage AuthenticationEndpointResponseFor(
      string emailAddress,
      SecureString password)
    {
      using (TrackingHttpClient client = CloudFactoryAPI.NewClient(false))
      {
        HttpResponseMessage response = (HttpResponseMessage) null;
        password.WithContents((Action<string>) (passwordAsString => response = client.Post(CloudFactoryAPI.AuthenticationUri, (HttpContent) new FormUrlEncodedContent((IEnumerable<KeyValuePair<string, string>>) new Dictionary<string, string>()
        {
          {
            "grant_type",
            "password"
          },
          {
            "username",
            emailAddress
          },
          {
            "password",
            passwordAsString
          },
          {
            "resource",
            CloudFactoryAPI.Resource
          },
          {
            "scope",
            "offline_access openid"
          }
        }))));
        return response;
      }
    }

    public static WebRequestResult TryToRequestPasswordResetFor(string emailAddress)
    {
      return CloudFactoryAPI.WebRequestResultFrom((Func<HttpResponseMessage>) (() => CloudFactoryAPI.ForgotPasswordEndpointResponseFor(emailAddress)));
    }

    private static HttpResponseMessage ForgotPasswordEndpointResponseFor(
      string emailAddress)
    {
      using (TrackingHttpClient newClient = CloudFactoryAPI.NewClient())
        return newClient.PostJson<APIForgotPasswordRequest>("account/password/forgot", new APIForgotPasswordRequest()
        {
          EmailAddress = emailAddress
        });
    }

    private static WebRequestResult WebRequestResultFrom(
      Func<HttpResponseMessage> getResponse,
      Action<HttpResponseMessage> handleSuccessfulResponse = null)
    {
      try
      {
        handleSuccessfulResponse = handleSuccessfulResponse ?? (Action<HttpResponseMessage>) (_ => { });
        HttpResponseMessage httpResponseMessage = getResponse();
        if (httpResponseMessage.IsSuccessStatusCode)
        {
          handleSuccessfulResponse(httpResponseMessage);
          return WebRequestResult.Success;
        }
        return WebRequestResult.NonSuccessStatusCode(httpResponseMessage.StatusCode);
      }
      catch (Exception ex)
      {
        Brironix.CloudFactory.Shared.GUI.Configuration.Telemetry.TrackHandledException(ex);
        return WebRequestResult.RequestFailed(ex);
      }
    }

    public static string LatestVersionNumber()
    {
      CloudFactoryAPI.RefreshApplicationData();
      return CloudFactoryAPI.ThisApplication.LatestVersion;
    }

    private static void RefreshApplicationData()
    {
      using (TrackingHttpClient newClient = CloudFactoryAPI.NewClient())
      {
        HttpResponseMessage httpResponseMessage = newClient.Get(string.Format("applications/{0}", (object) Brironix.CloudFactory.Shared.GUI.Configuration.Application.ToolId));
        httpResponseMessage.EnsureSuccessStatusCode();
        CloudFactoryAPI.ThisApplication = Brironix.CloudFactory.Shared.GUI.Configuration.Json.Deserialize<APIApplication>(httpResponseMessage.Content.ReadAsStringAsync().Result);
      }
    }

    public static byte[] UpdaterBytes()
    {
      using (TrackingHttpClient client = CloudFactoryAPI.NewClient(false))
      {
        HttpResponseMessage httpResponseMessage = client.Get(CloudFactoryAPI.ThisApplication.UpdaterUri);
        httpResponseMessage.EnsureSuccessStatusCode();
        return httpResponseMessage.Content.ReadAsByteArrayAsync().Result;
      }
    }

    private static TrackingHttpClient NewClient(
      bool withMainUriAsBaseAddress = true)
    {
      TrackingHttpClient trackingHttpClient = new TrackingHttpClient((Func<string, string>) (absoluteUri => new Uri(absoluteUri).AbsolutePath));
      if (withMainUriAsBaseAddress)
        trackingHttpClient.BaseAddress = new Uri(CloudFactoryAPI.MainUri);
      return trackingHttpClient;
    }
  }
}
