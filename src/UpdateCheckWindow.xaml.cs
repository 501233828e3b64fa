/*
 * Code-behind that starts the update check as soon as it is constructed and opens the host's first
 * window once the check decides the application can continue.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Brironix.CloudFactory.Shared.GUI
{
    partial class UpdateCheckWindow : Window
    {
        UpdateCheckWindowViewModel ViewModel => (UpdateCheckWindowViewModel) DataContext;

        public UpdateCheckWindow()
        {
            InitializeComponent();

            // ShouldContinue is raised on the background worker thread, so opening and closing
            // windows is marshalled back to the UI dispatcher.
            ViewModel.ShouldContinue += () => Application.Current.Dispatcher.BeginInvoke(
                DispatcherPriority.Normal, new Action(delegate
                {
                    Configuration.FirstWindow().Show();
                    Close();
                }));
            ViewModel.RunUpdateCheck();
        }
    }
}
