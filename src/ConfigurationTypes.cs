/*
 * Contracts reached through Configuration: JSON (de)serialization, telemetry, choice of API
 * environment, and storage of a remembered user.
 */
using System;
using System.Net;

namespace Brironix.CloudFactory.Shared.GUI
{
  public interface IJsonConverter
  {
    string Serialize<T>(T @object);

    T Deserialize<T>(string json);
  }

  public interface ITelemetryRecorder
  {
    void TrackGuiStartup();

    /// <summary>
    /// TrackingHttpClient calls this once per completed response, with the uri already mapped by
    /// its telemetry function.
    /// </summary>
    void TrackOutgoingHttpRequest(string uri, TimeSpan duration, HttpStatusCode status);

    void TrackHandledException(Exception exception);
  }

  public enum ApiType
  {
    Production,
    /// <summary>
    /// Staging selects the staging host in CloudFactoryAPI.Resource; any other value uses the
    /// production host.
    /// </summary>
    Staging,
  }

  public interface IRememberedUserStore
  {
    void Save(RememberedUser user);

    RememberedUser Load();

    void Forget();
  }
}
