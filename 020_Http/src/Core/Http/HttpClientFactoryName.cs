global using HttpClientFactory = SYDENOR.Common.Network.HttpClientFactory;
