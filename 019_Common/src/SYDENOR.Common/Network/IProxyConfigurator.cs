/*
 * Proxy control for HTTP handlers: support and system-proxy flags, switching to an address or the
 * system proxy, a change event, and Configure.
 */
using System;
using System.Net.Http;

namespace SYDENOR.Common.Network
{
    public interface IProxyConfigurator
    {
        event Action ProxyChanged;

        bool IsProxySupported { get; }

        bool IsSystemProxy { get; }

        void UseProxy(string proxyAddress);

        void UseSystemProxy();

        HttpMessageHandler Configure(HttpMessageHandler handler);
    }
}
