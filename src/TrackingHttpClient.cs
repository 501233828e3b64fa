/*
 * Wraps HttpClient so that each GET or POST blocks for the response and then reports the request
 * to Configuration.Telemetry with its mapped uri, elapsed time and status code. Relative request
 * paths are joined to BaseAddress before mapping, and the caller's function decides what uri
 * telemetry receives. Dispose releases the underlying HttpClient.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal class TrackingHttpClient : IDisposable
  {
    private Func<string, string> TelemetryUriFromAbsoluteUri { get; }

    public Uri BaseAddress
    {
      get => this.UnderlyingClient.BaseAddress;
      set => this.UnderlyingClient.BaseAddress = value;
    }

    public HttpRequestHeaders DefaultRequestHeaders => this.UnderlyingClient.DefaultRequestHeaders;

    private HttpClient UnderlyingClient { get; } = new HttpClient();

    public TrackingHttpClient(
      Func<string, string> telemetryUriFromAbsoluteUri = null)
    {
      // Without a mapping function, the full joined uri is recorded unchanged.
      this.TelemetryUriFromAbsoluteUri = telemetryUriFromAbsoluteUri ?? (uri => uri);
    }

    /// <summary>
    /// .Result blocks the calling thread, and failures surface wrapped in AggregateException.
    /// </summary>
    public HttpResponseMessage Get(string requestUri) => this.ResponseFrom(requestUri, () => this.UnderlyingClient.GetAsync(requestUri).Result);

    public HttpResponseMessage PostJson<T>(string requestUri, T dto) => this.ResponseFrom(requestUri, () =>
    {
      // The DTO is serialized with the configured converter and sent as UTF-8 JSON.
      StringContent content = new StringContent(Configuration.Json.Serialize(dto), Encoding.UTF8, "application/json");
      return this.UnderlyingClient.PostAsync(requestUri, content).Result;
    });

    public HttpResponseMessage Post(string requestUri, HttpContent content) => this.ResponseFrom(requestUri, () => this.UnderlyingClient.PostAsync(requestUri, content).Result);

    private HttpResponseMessage ResponseFrom(
      string requestUri,
      Func<HttpResponseMessage> getResponse)
    {
      // The telemetry uri is computed before timing starts, so the mapping cost is not counted.
      string uri = this.TelemetryUriFromRequestUri(requestUri);
      Stopwatch stopwatch = Stopwatch.StartNew();
      // If the request throws, nothing is recorded and the exception propagates.
      HttpResponseMessage httpResponseMessage = getResponse();
      Configuration.Telemetry.TrackOutgoingHttpRequest(uri, stopwatch.Elapsed, httpResponseMessage.StatusCode);
      return httpResponseMessage;
    }

    private string TelemetryUriFromRequestUri(string requestUri) => this.TelemetryUriFromAbsoluteUri(this.BaseAddress?.ToString() + requestUri);

    public void Dispose() => this.UnderlyingClient.Dispose();
  }
}
