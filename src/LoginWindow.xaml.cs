/*
 * Code-behind for the login window that turns view-model events into window changes: after a
 * successful login it opens either the update check window or the host's first window, then closes
 * itself.
 */
using System.Windows;
using System.Windows.Input;

namespace Brironix.CloudFactory.Shared.GUI
{
    partial class LoginWindow : Window
    {
        LoginWindowViewModel ViewModel => (LoginWindowViewModel) DataContext;

        public LoginWindow()
        {
            InitializeComponent();

            ViewModel.LoginSucceeded += () =>
            {
                // The update check window opens only when the host allows auto-update and
                // VersionText does not report the latest version; otherwise the host's first
                // window opens directly.
                if (Configuration.Application.CanAutoUpdate && !VersionText.IsForLatestVersion)
                    new UpdateCheckWindow().Show();
                else
                    Configuration.FirstWindow().Show();

                Close();
            };

            ViewModel.LoginCancelled += Close;
            // When the remembered user is forgotten, the placeholder password is cleared.
            ViewModel.UserWasForgotten += PasswordBox.Clear;

            // A fixed mask string fills the box; the real remembered password stays in the view
            // model and is used in its place at login.
            if (ViewModel.UserIsRemembered)
                PasswordBox.Password = "###############";
        }

        void ForgotPasswordClicked(object sender, MouseButtonEventArgs e)
        {
            ViewModel.RespondToForgotPasswordClick();
        }
    }
}
