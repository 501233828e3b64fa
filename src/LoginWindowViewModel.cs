/*
 * Backs the login window: loads any remembered user at construction, logs in through
 * CloudFactoryAPI when Login executes, and handles forgot-password requests. Outcomes are
 * signalled to the window through LoginSucceeded, LoginCancelled and UserWasForgotten instead of
 * the view model touching the window. Remembered credentials are stored and removed through
 * Configuration.RememberedUser, and a remembered password replaces whatever was typed. Errors from
 * each request are shown as message boxes, with HTTP 400 and 404 treated as bad input.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Windows;
using System.Windows.Input;

namespace Brironix.CloudFactory.Shared.GUI
{
    class LoginWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscribers never throws.
        /// </summary>
        public event Action LoginSucceeded = () => { };
        public event Action LoginCancelled = () => { };
        public event Action UserWasForgotten = () => { };

        public string ApplicationName => Configuration.Application.Name;

        public string MainColor => Configuration.LoginWindowColors.MainColor;
        public string ForgotPasswordLinkColor => Configuration.LoginWindowColors.ForgotPasswordLinkColor;

        /// <summary>
        /// Starts empty rather than null, because RespondToForgotPasswordClick calls Contains on
        /// it.
        /// </summary>
        public string EmailAddress { get; set; } = "";
        public bool UserIsRemembered { get; set; }
        /// <summary>
        /// Decrypted remembered password; it is set only while UserIsRemembered is true.
        /// </summary>
        SecureString RememberedPassword { get; set; }

        bool _rememberMe;
        public bool RememberMe
        {
            get { return _rememberMe; }
            set
            {
                _rememberMe = value;

                // Unticking Remember Me while a user is remembered deletes the stored credentials
                // immediately, not at the next login.
                if (UserIsRemembered && !value)
                    ForgetUser();

                // Every binding is refreshed because forgetting also changes UserIsRemembered.
                RaisePropertyChangedForAllProperties();
            }
        }

        public string Version => VersionText.Value;

        public bool ApiIsStaging => Configuration.ApiType == ApiType.Staging;

        /// <summary>
        /// A new command is built on every read. Unless a user is remembered, the parameter must be
        /// a Func&lt;SecureString&gt; supplied by the view, so the password is read only when the
        /// user actually logs in.
        /// </summary>
        public ICommand Login => new ActionBasedCommand(enteredPasswordSource =>
        {
            WaitCursor.WithWaitCursor(() =>
            {
                var securePassword = UserIsRemembered ?
                    RememberedPassword :
                    ((Func<SecureString>)enteredPasswordSource).Invoke();
                
                var result = CloudFactoryAPI.TryToLoginWith(EmailAddress, securePassword);
                switch (result.Type)
                {
                    case WebRequestResultType.Success:
                        // Credentials are saved only after a successful login and only when they
                        // are not stored already.
                        if (RememberMe && !UserIsRemembered)
                            RememberUser(EmailAddress, securePassword);

                        LoginSucceeded();
                        break;
                    case WebRequestResultType.NonSuccessStatusCode:
                        // A 400 or 404 reply is treated as wrong credentials; any other status
                        // shows its number, for example "error code: 500".
                        if (result.StatusCode == HttpStatusCode.BadRequest || result.StatusCode == HttpStatusCode.NotFound)
                            ExceptionDisplayer.Display("Login failed, please check your email address and password.");
                        else
                            ExceptionDisplayer.Display($"Login failed (error code: {(int)result.StatusCode}).");
                        break;
                    case WebRequestResultType.RequestFailed:
                        // Transport failures show the whole exception chain, flattened by
                        // MessageFor.
                        ExceptionDisplayer.Display("Login failed, please check your internet connection.\r\n\r\n" +
                            $"Error details: {MessageFor(result.Exception)}");
                        break;
                }
            });
        });

        public ICommand Cancel => new ActionBasedCommand(() => { LoginCancelled(); });

        /// <summary>
        /// Construction records a GUI startup, starts the version lookup and loads the remembered
        /// user.
        /// </summary>
        public LoginWindowViewModel()
        {
            Configuration.Telemetry.TrackGuiStartup();

            // The version label is refreshed whenever VersionText reports a new value.
            VersionText.ValueChanged += () => RaisePropertyChanged(nameof(Version));
            VersionText.FetchLatestVersionInfoIfNeeded();

            try
            {
                var rememberedUser = Configuration.RememberedUser.Load();
                if (!string.IsNullOrEmpty(rememberedUser.EmailAddress))
                {
                    UserIsRemembered = true;
                    RememberedPassword = rememberedUser.SecurePassword();
                    EmailAddress = rememberedUser.EmailAddress;
                    // The backing field is set directly, so the setter's forget logic and
                    // notifications do not run while the object is being built.
                    _rememberMe = true;
                }
            }
            catch (Exception exception)
            {
                // If the stored user cannot be loaded or decrypted, the exception is recorded and
                // the form falls back to an empty, non-remembered state.
                Configuration.Telemetry.TrackHandledException(exception);
                UserIsRemembered = false;
                RememberedPassword = null;
                EmailAddress = "";
                _rememberMe = false;
            }
        }

        /// <summary>
        /// Clears the in-memory credentials, deletes the stored ones, then tells the window to
        /// clear its password box.
        /// </summary>
        void ForgetUser()
        {
            UserIsRemembered = false;
            RememberedPassword = null;
            Configuration.RememberedUser.Forget();
            UserWasForgotten();
        }

        void RememberUser(string emailAddress, SecureString password)
        {
            Configuration.RememberedUser.Save(new RememberedUser(emailAddress, password));
        }

        public void RespondToForgotPasswordClick()
        {
            // Any text without "@" (including an empty field) only prompts for an address;
            // otherwise the user must confirm before a request is sent.
            if (!EmailAddress.Contains("@"))
                RequestEntryOfEmailAddressForPasswordResetProcess();
            else if (ShouldRequestPasswordResetForCurrentEmail())
                RequestPasswordReset();
        }

        void RequestEntryOfEmailAddressForPasswordResetProcess()
        {
            MessageBox.Show("Please enter an email address.", "Forgot Password",
                MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        bool ShouldRequestPasswordResetForCurrentEmail()
        {
            var question = $"Request a password reset for {EmailAddress}?";
            return MessageBox.Show(question, "Forgot Password",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        void RequestPasswordReset()
        {
            WaitCursor.WithWaitCursor(() =>
            {
                // Errors map like those at login: 400 or 404 means a bad address, other statuses
                // show their number, and transport failures show the exception chain.
                var result = CloudFactoryAPI.TryToRequestPasswordResetFor(EmailAddress);
                switch (result.Type)
                {
                    case WebRequestResultType.Success:
                        ExplainPasswordResetEmailHasBeenSent();
                        break;
                    case WebRequestResultType.NonSuccessStatusCode:
                        if (result.StatusCode == HttpStatusCode.BadRequest || result.StatusCode == HttpStatusCode.NotFound)
                            ExceptionDisplayer.Display("Failed to request a password reset, please check your email address.");
                        else
                            ExceptionDisplayer.Display($"Failed to request a password reset (error code: {(int)result.StatusCode}).");
                        break;
                    case WebRequestResultType.RequestFailed:
                        ExceptionDisplayer.Display("Failed to request a password reset, please check your internet connection.\r\n\r\n" +
                            $"Error details: {MessageFor(result.Exception)}");
                        break;
                }
            });
        }

        void ExplainPasswordResetEmailHasBeenSent()
        {
            MessageBox.Show("A password reset email has been sent.", "Forgot Password",
                MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// One line per message, in the order MessagesFor yields them.
        /// </summary>
        string MessageFor(Exception exception)
            => string.Join("\r\n", MessagesFor(exception));

        /// <summary>
        /// Flattens aggregates and also follows InnerException chains, unlike ExceptionFormatter;
        /// "A" with inner "B" yields "A", then "B".
        /// </summary>
        IEnumerable<string> MessagesFor(Exception exception)
        {
            if(exception is AggregateException)
            {
                var aggregateException = exception as AggregateException;
                foreach (var innerException in aggregateException.InnerExceptions)
                    foreach (var message in MessagesFor(innerException))
                        yield return message;
            }
            else
            {
                yield return exception.Message;

                if (exception.InnerException != null)
                    foreach (var message in MessagesFor(exception.InnerException))
                        yield return message;
            }
        }
    }
}
