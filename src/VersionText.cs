/*
 * Holds the version text shown to users and, at most once, upgrades it in the background to say
 * whether the running version is the latest. The IsFor properties read the state back from the
 * text's suffix, and ValueChanged tells listeners to re-read Value.
 */
using System;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal static class VersionText
  {
    /// <summary>
    /// Starts as a no-op so it can be raised without a null check; it fires on the thread that runs
    /// the fetch.
    /// </summary>
    public static event Action ValueChanged = () => { };

    /// <summary>
    /// Builds that cannot auto-update get the development suffix and never fetch, so both IsFor
    /// properties stay false.
    /// </summary>
    public static string Value { get; private set; } = !Configuration.Application.CanAutoUpdate ? string.Format("Version: {0} (Development Build)", Configuration.Application.CurrentVersion) : string.Format("Version: {0}", Configuration.Application.CurrentVersion);

    public static bool IsForLatestVersion => Value.EndsWith(" (Latest)");

    public static bool IsForOutdatedVersion => Value.EndsWith(" (Update Available)");

    private static bool LatestVersionFetchStarted { get; set; }

    public static void FetchLatestVersionInfoIfNeeded()
    {
      // The flag is set before scheduling, so repeated calls start one fetch and a failed fetch is
      // never retried.
      if (!Configuration.Application.CanAutoUpdate || LatestVersionFetchStarted)
        return;
      LatestVersionFetchStarted = true;
      BackgroundDispatcher.RunInBackground(FetchLatestVersionInfo);
    }

    private static void FetchLatestVersionInfo()
    {
      try
      {
        // Plain string equality, so any difference, even an older server value, reads as an update
        // being available.
        if (CloudFactoryAPI.LatestVersionNumber() == Configuration.Application.CurrentVersion)
          Value = string.Format("Version: {0} (Latest)", Configuration.Application.CurrentVersion);
        else
          Value = string.Format("Version: {0} (Update Available)", Configuration.Application.CurrentVersion);
        ValueChanged();
      }
      catch (Exception ex)
      {
        // On failure, Value keeps its initial text and ValueChanged is not raised.
        Configuration.Telemetry.TrackHandledException(ex);
      }
    }
  }
}
