/*
 * Static settings shared by the whole library, filled in by Gui.Start and read by windows, view
 * models, Updater and ExceptionDisplayer; every member is null or default until Start has run.
 */
using System;
using System.Security;
using System.Windows;

namespace Brironix.CloudFactory.Shared.GUI
{
    internal static class Configuration
    {
        public static ApplicationData Application { get; set; }
        public static ITelemetryRecorder Telemetry { get; set; }
        public static ApiType ApiType { get; set; }
        public static IJsonConverter Json { get; set; }
        public static LoginWindowColorScheme LoginWindowColors { get; set; }
        public static IRememberedUserStore RememberedUser { get; set; }
        public static Action<string, SecureString, CloudFactoryAuth> LoginReaction { get; set; }
        public static Func<Window> FirstWindow { get; set; }
    }
}
