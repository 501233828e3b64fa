using System;
using System.Net;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal class WebRequestResult
  {
    public WebRequestResultType Type { get; }

    public HttpStatusCode StatusCode { get; private set; }

    public Exception Exception { get; private set; }

    public static WebRequestResult Success => new WebRequestResult(WebRequestResultType.Success);

    public static WebRequestResult NonSuccessStatusCode(
      HttpStatusCode statusCode)
    {
      WebRequestResult nonSuccessStatusCode = new WebRequestResult(WebRequestResultType.NonSuccessStatusCode);
      nonSuccessStatusCode.StatusCode = statusCode;
      return nonSuccessStatusCode;
    }

    public static WebRequestResult RequestFailed(Exception exception)
    {
      WebRequestResult requestFailed = new WebRequestResult(WebRequestResultType.RequestFailed);
      requestFailed.Exception = exception;
      return requestFailed;
    }

    private WebRequestResult(WebRequestResultType type) => this.Type = type;
  }
}
