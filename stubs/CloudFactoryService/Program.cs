// Stand-in for the CloudFactory web service, for trying the library on this machine: it serves only what
// CloudFactoryAPI calls, for the users and applications it is started with.
// mono CloudFactoryService.exe --prefix http://127.0.0.1:5080/ --user EMAIL:PASSWORD --application TOOLID:VERSION:UPDATERFILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

namespace CloudFactoryService
{
    static class Program
    {
        static readonly Dictionary<string, string> Passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, List<KeyValuePair<string, string>>> UpdaterFiles = new Dictionary<string, List<KeyValuePair<string, string>>>();

        static int Main(string[] args)
        {
            var prefix = "http://127.0.0.1:5080/";
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                var value = args[i + 1];
                switch (args[i])
                {
                    case "--prefix":
                        prefix = value.EndsWith("/") ? value : value + "/";
                        break;
                    case "--user":
                        var separator = value.IndexOf(':');
                        Passwords[value.Substring(0, separator)] = value.Substring(separator + 1);
                        break;
                    case "--application":
                        var parts = value.Split(new[] { ':' }, 3);
                        if (!UpdaterFiles.ContainsKey(parts[0]))
                            UpdaterFiles[parts[0]] = new List<KeyValuePair<string, string>>();
                        UpdaterFiles[parts[0]].RemoveAll(version => version.Key == parts[1]);
                        UpdaterFiles[parts[0]].Add(new KeyValuePair<string, string>(parts[1], Path.GetFullPath(parts[2])));
                        break;
                    default:
                        Console.Error.WriteLine($"Unknown option {args[i]}");
                        return 2;
                }
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine($"Listening on {prefix}");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine(exception);
                    context.Response.StatusCode = 500;
                }
                Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} -> {context.Response.StatusCode}");
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/connect/token")
                SignIn(Form(body), response);
            else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/account/password/forgot")
                ForgotPassword(body, response);
            else if (request.HttpMethod == "GET" && path.Length == 3 && path[0] == "api" && path[1] == "applications" && UpdaterFiles.ContainsKey(path[2]))
                WriteJson(response, 200, ApplicationFor(path[2], request.Url.GetLeftPart(UriPartial.Authority)));
            else if (request.HttpMethod == "GET" && path.Length == 3 && path[0] == "updaters" && UpdaterFiles.ContainsKey(path[1]) &&
                     UpdaterFiles[path[1]].Any(version => version.Key == path[2]))
            {
                var bytes = File.ReadAllBytes(UpdaterFiles[path[1]].Last(version => version.Key == path[2]).Value);
                response.ContentType = "application/octet-stream";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
                response.StatusCode = 404;
        }

        static void SignIn(Dictionary<string, string> form, HttpListenerResponse response)
        {
            string email, password, expected;
            if (form.TryGetValue("grant_type", out var grantType) && grantType == "password" &&
                form.TryGetValue("username", out email) && form.TryGetValue("password", out password) &&
                Passwords.TryGetValue(email, out expected) && expected == password)
                WriteJson(response, 200, new Auth
                {
                    IdToken = Guid.NewGuid().ToString("N"),
                    AccessToken = Guid.NewGuid().ToString("N"),
                    SecondsToExpiry = 3600
                });
            else
                WriteJson(response, 400, new AuthError { Error = "invalid_grant" });
        }

        static void ForgotPassword(string body, HttpListenerResponse response)
        {
            ForgotPasswordRequest request = null;
            try
            {
                request = (ForgotPasswordRequest) new DataContractJsonSerializer(typeof(ForgotPasswordRequest))
                    .ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(body)));
            }
            catch (Exception exception) when (exception is System.Runtime.Serialization.SerializationException || exception is System.Xml.XmlException)
            {
            }

            if (string.IsNullOrEmpty(request?.EmailAddress))
                response.StatusCode = 400;
            else if (!Passwords.ContainsKey(request.EmailAddress))
                response.StatusCode = 404;
            else
                Console.WriteLine($"A password reset email goes to {request.EmailAddress}");
        }

        static Application ApplicationFor(string toolId, string serviceAddress) => new Application
        {
            LatestVersion = UpdaterFiles[toolId].Last().Key,
            Versions = UpdaterFiles[toolId].Select(version => new ApplicationVersion
            {
                Number = version.Key,
                UpdaterUri = $"{serviceAddress}/updaters/{Uri.EscapeDataString(toolId)}/{Uri.EscapeDataString(version.Key)}"
            }).ToList()
        };

        static Dictionary<string, string> Form(string body) => body
            .Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(pair => pair.Split(new[] { '=' }, 2))
            .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "");

        static void WriteJson<T>(HttpListenerResponse response, int statusCode, T value)
        {
            response.StatusCode = statusCode;
            response.ContentType = "application/json";
            new DataContractJsonSerializer(typeof(T)).WriteObject(response.OutputStream, value);
        }
    }
}
