/*
 * Reads service JSON into APIApplication and checks that UpdaterUri comes from the entry whose
 * version equals latestVersion.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Xunit;

namespace Brironix.CloudFactory.Shared.GUI.Tests
{
    public class APIApplicationTests
    {
        [Fact]
        public void TheUpdaterIsThatOfTheLatestVersionWhereverItStandsInTheList()
        {
            // The latest version, 1.1, sits between 1.0 and 0.9, so taking the first or last entry
            // would give the 1.0 or 0.9 URI instead.
            const string json = "{\"latestVersion\":\"1.1\",\"versions\":[" +
                "{\"version\":\"1.0\",\"autoUpdaterUri\":\"http://127.0.0.1:5080/updaters/example/1.0\"}," +
                "{\"version\":\"1.1\",\"autoUpdaterUri\":\"http://127.0.0.1:5080/updaters/example/1.1\"}," +
                "{\"version\":\"0.9\",\"autoUpdaterUri\":\"http://127.0.0.1:5080/updaters/example/0.9\"}]}";

            var application = (APIApplication) new DataContractJsonSerializer(typeof(APIApplication))
                .ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));

            Assert.Equal("1.1", application.LatestVersion);
            Assert.Equal("http://127.0.0.1:5080/updaters/example/1.1", application.UpdaterUri);
        }
    }
}
