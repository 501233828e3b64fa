/*
 * Starts a WPF application that hands the CloudFactory GUI library its settings and its pluggable
 * services: JSON through DataContractJsonSerializer, telemetry through Trace, and a remembered
 * user kept as a JSON file under the roaming application data folder. Gui.Start also gets a
 * sign-in callback, which stores the email address and auth object in static properties, and
 * FirstWindow as the window factory. FirstWindow reads SignedInAddress for its title, so the
 * address shows there only if the callback has run before it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Brironix.CloudFactory.Shared.GUI;

namespace Example
{
    static class Program
    {
        static string SignedInAddress { get; set; }
        static CloudFactoryAuth Auth { get; set; }

        /// <summary>
        /// WPF needs its UI thread to be a single-threaded apartment; without this attribute,
        /// creating WPF objects on this thread throws.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var application = new Application();
            // Gui.Start runs inside Startup, which fires once Run has started the dispatcher loop,
            // so the library can open its windows.
            application.Startup += (sender, e) => Gui.Start(
                new ApplicationData("Example", "example", "1.0", true),
                new TraceTelemetryRecorder(),
                ApiType.Production,
                new DataContractJsonConverter(),
                LoginWindowColorScheme.Blue,
                new FileRememberedUserStore(),
                (emailAddress, password, auth) =>
                {
                    // The password argument is not kept; only the address and the auth object
                    // outlive the callback.
                    SignedInAddress = emailAddress;
                    Auth = auth;
                },
                FirstWindow);
            application.Run();
        }

        static Window FirstWindow()
        {
            var window = new Window { Title = SignedInAddress, SizeToContent = SizeToContent.WidthAndHeight };
            window.Content = new MainMenuButton
            {
                Text = "Close",
                EnabledIcon = FontAwesome.Icon('\uf00d', Colors.Black),
                DisabledIcon = FontAwesome.Icon('\uf00d', Colors.Gray),
                Command = new ActionBasedCommand(window.Close)
            };
            return window;
        }
    }

    class DataContractJsonConverter : IJsonConverter
    {
        public string Serialize<T>(T @object)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, @object);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public T Deserialize<T>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                return (T) new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
        }
    }

    class TraceTelemetryRecorder : ITelemetryRecorder
    {
        public void TrackGuiStartup() => Trace.WriteLine("GUI started");

        public void TrackOutgoingHttpRequest(string uri, TimeSpan duration, HttpStatusCode status) =>
            Trace.WriteLine($"{uri} took {duration.TotalMilliseconds} ms: {(int) status}");

        public void TrackHandledException(Exception exception) => Trace.WriteLine(exception);
    }

    class FileRememberedUserStore : IRememberedUserStore
    {
        static string FilePath { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Example", "RememberedUser.json");

        static DataContractJsonConverter Json { get; } = new DataContractJsonConverter();

        public void Save(RememberedUser user)
        {
            // WriteAllText does not create folders, so the Example folder is made first;
            // CreateDirectory does nothing when it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, Json.Serialize(user));
        }

        /// <summary>
        /// With no file yet, an empty RememberedUser comes back rather than null; a file that is
        /// not valid JSON makes the serializer throw.
        /// </summary>
        public RememberedUser Load() =>
            File.Exists(FilePath) ? Json.Deserialize<RememberedUser>(File.ReadAllText(FilePath)) : new RememberedUser();

        public void Forget() => File.Delete(FilePath);
    }
}
