/*
 * One entry of the version listing: its version number and where its auto-updater can be fetched.
 */
using System.Runtime.Serialization;

namespace Brironix.CloudFactory.Shared.GUI
{
    [DataContract]
    internal class APIApplicationVersion
    {
        [DataMember(Name = "version")]
        public string Number { get; private set; }
        
        [DataMember(Name = "autoUpdaterUri")]
        public string UpdaterUri { get; private set; }
    }
}
