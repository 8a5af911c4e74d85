// Callers under Core.Http (e.g. NewsFeedBackgroundImagesLoader) name the proxied HttpClient factory as Core.Http's;
// the built one is SYDENOR.Common.Network.HttpClientFactory: one class, under both names.
global using HttpClientFactory = SYDENOR.Common.Network.HttpClientFactory;
