// Stand-in for the CloudFactory web service: the JSON it reads and writes, under the names of the library's
// CloudFactoryAuth, APIApplication, APIApplicationVersion and APIForgotPasswordRequest.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CloudFactoryService
{
    [DataContract]
    class Auth
    {
        [DataMember(Name = "id_token")]
        public string IdToken { get; set; }
        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }
        [DataMember(Name = "expires_in")]
        public int SecondsToExpiry { get; set; }
    }

    [DataContract]
    class AuthError
    {
        [DataMember(Name = "error")]
        public string Error { get; set; }
    }

    [DataContract]
    class Application
    {
        [DataMember(Name = "latestVersion")]
        public string LatestVersion { get; set; }
        [DataMember(Name = "versions")]
        public List<ApplicationVersion> Versions { get; set; }
    }

    [DataContract]
    class ApplicationVersion
    {
        [DataMember(Name = "version")]
        public string Number { get; set; }
        [DataMember(Name = "autoUpdaterUri")]
        public string UpdaterUri { get; set; }
    }

    [DataContract]
    class ForgotPasswordRequest
    {
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
    }
}
