/*
 * Outcome of a request: success, a non-success status with its code, or a failure with its
 * exception, created only through the three factory members.
 */
using System;
using System.Net;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal class WebRequestResult
  {
    public WebRequestResultType Type { get; }

    /// <summary>
    /// Left at its default value unless created by NonSuccessStatusCode.
    /// </summary>
    public HttpStatusCode StatusCode { get; private set; }

    /// <summary>
    /// Null unless created by RequestFailed.
    /// </summary>
    public Exception Exception { get; private set; }

    /// <summary>
    /// Each access creates a new instance.
    /// </summary>
    public static WebRequestResult Success => new WebRequestResult(WebRequestResultType.Success);

    public static WebRequestResult NonSuccessStatusCode(
      HttpStatusCode statusCode)
    {
      return new WebRequestResult(WebRequestResultType.NonSuccessStatusCode) { StatusCode = statusCode };
    }

    public static WebRequestResult RequestFailed(Exception exception)
    {
      return new WebRequestResult(WebRequestResultType.RequestFailed) { Exception = exception };
    }

    private WebRequestResult(WebRequestResultType type) => this.Type = type;
  }
}
