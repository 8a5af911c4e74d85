// HttpModule (021) names the proxy configurator under Core.Network's imports; the built one is
// SYDENOR.Common.Network.IProxyConfigurator: one interface, under both names.
global using IProxyConfigurator = SYDENOR.Common.Network.IProxyConfigurator;
