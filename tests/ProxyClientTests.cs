/*
 * Checks that TranslateUri swaps in the proxy from CLOUDFACTORY_PROXY when it is set, and passes
 * the URI through once it is cleared.
 */
using System;
using Xunit;

namespace Brironix.CloudFactory.Shared.GUI.Tests
{
    public class ProxyClientTests
    {
        [Fact]
        public void SendsEveryRequestToTheConfiguredProxyAndLeavesTheUriAloneWithoutOne()
        {
            try
            {
                Environment.SetEnvironmentVariable("CLOUDFACTORY_PROXY", "http://127.0.0.1:5080/");
                // The proxy's trailing slash is trimmed and the service URI is dropped entirely.
                Assert.Equal("http://127.0.0.1:5080",
                    ProxyClient.ProxyClient.TranslateUri("https://service.example"));

                Environment.SetEnvironmentVariable("CLOUDFACTORY_PROXY", null);
                Assert.Equal("https://service-staging.example",
                    ProxyClient.ProxyClient.TranslateUri("https://service-staging.example"));
            }
            finally
            {
                // The variable is process-wide, so it is cleared even when an assertion fails,
                // keeping it from leaking into other tests.
                Environment.SetEnvironmentVariable("CLOUDFACTORY_PROXY", null);
            }
        }
    }
}
