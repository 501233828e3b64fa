/*
 * When CLOUDFACTORY_PROXY is non-empty, it replaces the whole URI, path included, minus trailing
 * slashes; otherwise the URI passes through unchanged.
 */
using System;

namespace Brironix.CloudFactory.Shared.ProxyClient
{
    public static class ProxyClient
    {
        public static string TranslateUri(string uri)
        {
            var proxy = Environment.GetEnvironmentVariable("CLOUDFACTORY_PROXY");
            return string.IsNullOrEmpty(proxy) ? uri : proxy.TrimEnd('/');
        }
    }
}
