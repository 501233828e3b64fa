using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Brironix.CloudFactory.Shared.GUI
{
    /// <summary>
    /// Decides whether the running application needs an update and, if so, downloads the updater
    /// executable next to the entry assembly and starts it with the current process id and command
    /// line. Callers learn the result only through StartingUpdate or NoUpdateNeeded, raised on the
    /// thread that calls Run.
    /// </summary>
    class Updater
    {
        public event Action NoUpdateNeeded = () => { };
        public event Action StartingUpdate = () => { };

        public void Run()
        {
            try
            {
                // A "/skip" argument skips the version comparison entirely.
                if (!UpdateShouldBeSkipped() && CurrentVersionIsOutdated())
                {
                    StartingUpdate();

                    var updaterFilePath = NewUpdaterFilePath();
                    File.WriteAllBytes(updaterFilePath, CloudFactoryAPI.UpdaterBytes());
                    LaunchUpdater(updaterFilePath);
                }
                else
                    NoUpdateNeeded();
            }
            catch
            {
                // Even on failure the caller is told to continue, so the UI is not left waiting;
                // the exception is then rethrown to the caller, such as BackgroundDispatcher,
                // which shows it.
                NoUpdateNeeded();
                throw;
            }
        }

        bool UpdateShouldBeSkipped() => Environment.GetCommandLineArgs().Contains("/skip");

        /// <summary>
        /// Any difference between the two strings counts as outdated, not only an older number;
        /// current "1.3" against latest "1.2" still updates. The API is not queried when
        /// VersionText already reports an outdated version.
        /// </summary>
        bool CurrentVersionIsOutdated() =>
            VersionText.IsForOutdatedVersion ||
                CloudFactoryAPI.LatestVersionNumber() != Configuration.Application.CurrentVersion;

        string NewUpdaterFilePath()
        {
            string filePath = null;
            // Generates names until neither a file nor a directory with that name exists, so an
            // earlier updater is never overwritten.
            while (filePath == null || File.Exists(filePath) || Directory.Exists(filePath))
            {
                // Uses the first Guid group, eight hex digits, giving names such as
                // AutoUpdater3f2a9c1b.exe.
                var guidPart = Guid.NewGuid().ToString().Split('-')[0];
                filePath = Path.Combine(CurrentParentDirectory(),
                    $"AutoUpdater{guidPart}.exe");
            }
            return filePath;
        }

        string CurrentParentDirectory()
            => Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        void LaunchUpdater(string path)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = path;
                // The updater receives this process's id and the full original command line,
                // separated by " | ".
                process.StartInfo.Arguments =
                    $"{Process.GetCurrentProcess().Id} | {Environment.CommandLine}";
                process.Start();
            }
        }
    }
}
