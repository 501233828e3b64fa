/*
 * Holds the token response returned at login, mapped from its JSON field names.
 */
using System.Runtime.Serialization;

namespace Brironix.CloudFactory.Shared.GUI
{
    [DataContract]
    public class CloudFactoryAuth
    {
        [DataMember(Name = "id_token")]
        public string IdToken { get; private set; }
        [DataMember(Name = "access_token")]
        public string AccessToken { get; private set; }
        /// <summary>
        /// Token lifetime in whole seconds, as given by expires_in.
        /// </summary>
        [DataMember(Name = "expires_in")]
        public int SecondsToExpiry { get; private set; }
    }
}
