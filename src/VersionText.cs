using System;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal static class VersionText
  {
    public static event Action ValueChanged = (Action) (() => { });

    public static string Value { get; private set; } = !Configuration.Application.CanAutoUpdate ? string.Format("Version: {0} (Development Build)", (object) Brironix.CloudFactory.Shared.GUI.Configuration.Application.CurrentVersion) : string.Format("Version: {0}", (object) Brironix.CloudFactory.Shared.GUI.Configuration.Application.CurrentVersion);

    public static bool IsForLatestVersion => VersionText.Value.EndsWith(" (Latest)");

    public static bool IsForOutdatedVersion => VersionText.Value.EndsWith(" (Update Available)");

    private static bool LatestVersionFetchStarted { get; set; }

    public static void FetchLatestVersionInfoIfNeeded()
    {
      if (!Brironix.CloudFactory.Shared.GUI.Configuration.Application.CanAutoUpdate || VersionText.LatestVersionFetchStarted)
        return;
      VersionText.LatestVersionFetchStarted = true;
      BackgroundDispatcher.RunInBackground(new Action(VersionText.FetchLatestVersionInfo));
    }

    private static void FetchLatestVersionInfo()
    {
      try
      {
        if (CloudFactoryAPI.LatestVersionNumber() == Brironix.CloudFactory.Shared.GUI.Configuration.Application.CurrentVersion)
          VersionText.Value = string.Format("Version: {0} (Latest)", (object) Brironix.CloudFactory.Shared.GUI.Configuration.Application.CurrentVersion);
        else
          VersionText.Value = string.Format("Version: {0} (Update Available)", (object) Brironix.CloudFactory.Shared.GUI.Configuration.Application.CurrentVersion);
        VersionText.ValueChanged();
      }
      catch (Exception ex)
      {
        Configuration.Telemetry.TrackHandledException(ex);
      }
    }
  }
}
