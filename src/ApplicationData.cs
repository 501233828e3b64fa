/*
 * Immutable description of the host application handed to Gui.Start; login reads Name and
 * CanAutoUpdate, and Updater compares CurrentVersion with the latest published version.
 */
namespace Brironix.CloudFactory.Shared.GUI
{
    public class ApplicationData
    {
        public string Name { get; }
        public string ToolId { get; }
        public string CurrentVersion { get; }
        public bool CanAutoUpdate { get; }

        public ApplicationData(string name, string toolId, string currentVersion, bool canAutoUpdate)
        {
            Name = name;
            ToolId = toolId;
            CurrentVersion = currentVersion;
            CanAutoUpdate = canAutoUpdate;
        }
    }
}
