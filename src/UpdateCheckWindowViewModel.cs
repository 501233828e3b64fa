/*
 * Runs Updater on a background thread and exposes a status text that changes from checking to
 * updating; it raises ShouldContinue only when no update is started or the check fails.
 */
using System;

namespace Brironix.CloudFactory.Shared.GUI
{
    class UpdateCheckWindowViewModel : ViewModelBase
    {
        bool _isUpdating;

        public event Action ShouldContinue = () => { };

        /// <summary>
        /// The status text depends only on IsUpdating, so changing that flag must notify Action.
        /// </summary>
        public string Action => IsUpdating ? "Updating..." : "Checking for\r\nupdates...";

        bool IsUpdating
        {
            get { return _isUpdating; }
            set
            {
                _isUpdating = value;
                RaisePropertyChanged(nameof(Action));
            }
        }

        public void RunUpdateCheck()
        {
            var updater = new Updater();

            updater.NoUpdateNeeded += () => ShouldContinue();
            // This fires on the background thread; once an update starts, ShouldContinue is never
            // raised and the window keeps showing "Updating...".
            updater.StartingUpdate += () =>
            {
                IsUpdating = true;
                RaisePropertyChangedForAllProperties();
            };

            BackgroundDispatcher.RunInBackground(updater.Run);
        }
    }
}
