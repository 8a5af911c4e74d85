global using IProxyConfigurator = SYDENOR.Common.Network.IProxyConfigurator;
