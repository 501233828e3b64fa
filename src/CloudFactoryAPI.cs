/*
 * Static client for the remote service: it logs in with an email address and a SecureString
 * password, requests password resets, and reads application metadata and updater bytes. Every call
 * builds a fresh TrackingHttpClient through NewClient and blocks on its result. Login and reset go
 * through WebRequestResultFrom, which turns exceptions and non-success codes into WebRequestResult
 * values, while the version and updater calls throw on failure. LatestVersionNumber caches the
 * application record in ThisApplication, and UpdaterBytes reads UpdaterUri from that cache, so a
 * successful LatestVersionNumber call must come before UpdaterBytes.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal static class CloudFactoryAPI
  {
    /// <summary>
    /// The untranslated address is also sent as the "resource" form field at login, while actual
    /// requests go to ServiceUri.
    /// </summary>
    private static string Resource => Configuration.ApiType == ApiType.Staging ? "https://service-staging.example" : "https://service.example";

    /// <summary>
    /// Requests target whatever TranslateUri returns for Resource, not Resource itself.
    /// </summary>
    private static string ServiceUri => ProxyClient.ProxyClient.TranslateUri(Resource);

    private static string AuthenticationUri => ServiceUri + "/connect/token";

    /// <summary>
    /// The trailing slash lets relative paths resolve under /api/: base ".../api/" plus
    /// "applications/7" gives ".../api/applications/7", whereas without it the "api" segment would
    /// be replaced.
    /// </summary>
    private static string MainUri => ServiceUri + "/api/";

    /// <summary>
    /// Null until RefreshApplicationData succeeds, and overwritten on each refresh.
    /// </summary>
    private static APIApplication ThisApplication { get; set; }

    public static WebRequestResult TryToLoginWith(
      string emailAddress,
      SecureString password)
    {
      // On success, the token response body is deserialized and handed with the credentials to
      // Configuration.LoginReaction; an exception there still yields RequestFailed.
      return WebRequestResultFrom(() => AuthenticationEndpointResponseFor(emailAddress, password), response =>
      {
        CloudFactoryAuth auth = Configuration.Json.Deserialize<CloudFactoryAuth>(response.Content.ReadAsStringAsync().Result);
        Configuration.LoginReaction(emailAddress, password, auth);
      });
    }

    private static HttpResponseMessage AuthenticationEndpointResponseFor(
      string emailAddress,
      SecureString password)
    {
      // No base address because AuthenticationUri is already absolute.
      using (TrackingHttpClient client = NewClient(false))
      {
        HttpResponseMessage response = null;
        // The plaintext password exists only inside this callback, so the response is captured by
        // assigning to the outer variable.
        password.WithContents(passwordAsString => response = client.Post(AuthenticationUri, new FormUrlEncodedContent(new Dictionary<string, string>()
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
            Resource
          },
          {
            "scope",
            "offline_access openid"
          }
        })));
        return response;
      }
    }

    public static WebRequestResult TryToRequestPasswordResetFor(string emailAddress)
    {
      return WebRequestResultFrom(() => ForgotPasswordEndpointResponseFor(emailAddress));
    }

    private static HttpResponseMessage ForgotPasswordEndpointResponseFor(
      string emailAddress)
    {
      // The relative path resolves against MainUri.
      using (TrackingHttpClient client = NewClient())
        return client.PostJson("account/password/forgot", new APIForgotPasswordRequest()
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
        // A missing handler becomes a no-op, so reset requests only report the status.
        handleSuccessfulResponse = handleSuccessfulResponse ?? (_ => { });
        HttpResponseMessage httpResponseMessage = getResponse();
        // Non-success status codes are not thrown; only exceptions from the request or the handler
        // reach the catch.
        if (httpResponseMessage.IsSuccessStatusCode)
        {
          handleSuccessfulResponse(httpResponseMessage);
          return WebRequestResult.Success;
        }
        return WebRequestResult.NonSuccessStatusCode(httpResponseMessage.StatusCode);
      }
      catch (Exception ex)
      {
        Configuration.Telemetry.TrackHandledException(ex);
        return WebRequestResult.RequestFailed(ex);
      }
    }

    public static string LatestVersionNumber()
    {
      // Blocks on the network, and a failed request or non-success status throws to the caller.
      RefreshApplicationData();
      return ThisApplication.LatestVersion;
    }

    private static void RefreshApplicationData()
    {
      using (TrackingHttpClient client = NewClient())
      {
        HttpResponseMessage httpResponseMessage = client.Get(string.Format("applications/{0}", Configuration.Application.ToolId));
        httpResponseMessage.EnsureSuccessStatusCode();
        ThisApplication = Configuration.Json.Deserialize<APIApplication>(httpResponseMessage.Content.ReadAsStringAsync().Result);
      }
    }

    public static byte[] UpdaterBytes()
    {
      // No base address, so ThisApplication.UpdaterUri must be an absolute URI.
      using (TrackingHttpClient client = NewClient(false))
      {
        HttpResponseMessage httpResponseMessage = client.Get(ThisApplication.UpdaterUri);
        httpResponseMessage.EnsureSuccessStatusCode();
        return httpResponseMessage.Content.ReadAsByteArrayAsync().Result;
      }
    }

    private static TrackingHttpClient NewClient(
      bool withMainUriAsBaseAddress = true)
    {
      TrackingHttpClient trackingHttpClient = new TrackingHttpClient(absoluteUri => new Uri(absoluteUri).AbsolutePath);
      if (withMainUriAsBaseAddress)
        trackingHttpClient.BaseAddress = new Uri(MainUri);
      return trackingHttpClient;
    }
  }
}
