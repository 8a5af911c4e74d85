using System;
using System.Net.Http;

namespace SYDENOR.Common.Network
{
    /// <summary>Chooses the HTTP proxy (the system's or one set by hand) and applies it to handlers.</summary>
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
