/*
 * Single entry point for hosts: stores every dependency in Configuration, then opens the login
 * window.
 */
using System;
using System.Security;
using System.Windows;

namespace Brironix.CloudFactory.Shared.GUI
{
    public static class Gui
    {
        /// <summary>
        /// All Configuration values must be set before LoginWindow is constructed, because its view
        /// model's constructor immediately uses Telemetry and RememberedUser; being a WPF window,
        /// it must also be created on an STA thread.
        /// </summary>
        public static void Start(ApplicationData applicationData, ITelemetryRecorder telemetryRecorder, ApiType apiType, IJsonConverter jsonConverter, LoginWindowColorScheme loginWindowColorScheme, IRememberedUserStore rememberedUserStore, Action<string, SecureString, CloudFactoryAuth> reactToLogin, Func<Window> createFirstWindow)
        {
            Configuration.Application = applicationData;
            Configuration.Telemetry = telemetryRecorder;
            Configuration.ApiType = apiType;
            Configuration.Json = jsonConverter;
            Configuration.LoginWindowColors = loginWindowColorScheme;
            Configuration.RememberedUser = rememberedUserStore;
            Configuration.LoginReaction = reactToLogin;
            Configuration.FirstWindow = createFirstWindow;
            new LoginWindow().Show();
        }
    }
}
