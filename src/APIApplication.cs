/*
 * Deserializes the application's version listing and, through UpdaterUri, picks the updater
 * address of the entry whose version number equals LatestVersion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brironix.CloudFactory.Shared.GUI
{
    [DataContract]
    internal class APIApplication
    {
        [DataMember(Name = "latestVersion")]
        public string LatestVersion { get; private set; }
        
        [DataMember(Name = "versions")]
        public IList<APIApplicationVersion> Versions { get; private set; }

        /// <summary>
        /// First throws InvalidOperationException when no entry's Number exactly equals
        /// LatestVersion; for example, latest "2.1" with only "2.0" listed fails.
        /// </summary>
        public string UpdaterUri =>
            Versions.First(version => version.Number == LatestVersion).UpdaterUri;
    }
}
