/*
 * Shows errors to the user in modal message boxes; the Exception overload also records the
 * exception through telemetry before formatting and optionally rewriting its text.
 */
using System;
using System.Windows;

namespace Brironix.CloudFactory.Shared.GUI
{
    public static class ExceptionDisplayer
    {
        public static void Display(Exception exception, string caption = "Error", Func<string, string> transformMessage = null)
        {
            // A null transform becomes the identity, so the formatted message is shown unchanged;
            // for example, m => "Upload: " + m prefixes it.
            transformMessage = transformMessage ?? (message => message);
            Configuration.Telemetry.TrackHandledException(exception);
            Display(transformMessage(ExceptionFormatter.MessageFor(exception)), caption);
        }

        /// <summary>
        /// Unlike the Exception overload, this one records no telemetry.
        /// </summary>
        public static void Display(string message, string caption = "Error")
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
