/*
 * Wires the HTTP stack into Autofac: handler and client factories, response headers, throttling,
 * settings and delegating handlers. Most services are singletons and settings are per lifetime
 * scope. The object built by HttpModuleClientFactory is created afresh on each resolve and is left
 * for its consumer to dispose.
 */
using System.Collections.Generic;
using System.Net.Http;
using ApiCommunication.Http;
using Autofac;
using Autofac.Core;
using Core.Http;
using Core.Network;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Utils.Http;

namespace BRITEVEX.Arena.CompositionModules
{
    // ReSharper disable once UnusedMember.Global

    public class HttpModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<HttpClientHandlerFactory>().As<IHttpMessageHandlerFactory>()
                .SingleInstance();
            builder.RegisterType<HttpClientFactory>().SingleInstance();

            builder.RegisterType<HttpModuleClientFactory>().SingleInstance();
            // No lifetime is given, so each resolve calls Create() again; ExternallyOwned keeps
            // the container from disposing the result.
            builder.Register(c =>
                c.Resolve<HttpModuleClientFactory>().Create()).ExternallyOwned();

            builder.RegisterType<HttpService>().As<IHttpService>().InstancePerDependency();

            builder.RegisterType<EmptyHttpResponseHeadersProvider>().As<IHttpResponseHeadersProvider>()
                .SingleInstance();
            builder.RegisterType<HttpClientHandlerConfigurator>().As<IHttpClientHandlerConfigurator>()
                .SingleInstance();
            // One throttler instance, built with the sequential-requests mode and a value of 1, is
            // shared by every consumer.
            builder.Register(c => new HttpThrottler(HttpServiceMode.SequencialRequests, 1)).SingleInstance();

            builder.RegisterType<HttpSettingsProvider>().As<IHttpSettingsProvider>().InstancePerLifetimeScope();

            // The typed parameter makes Autofac pass RenvatraHttpSettings.Default to the factory's
            // RenvatraHttpSettings constructor argument instead of the singleton registered below.
            builder.RegisterType<FactoryWithFallback<RenvatraHttpSettings>>()
                .WithParameter(new TypedParameter(typeof(RenvatraHttpSettings), RenvatraHttpSettings.Default))
                .InstancePerLifetimeScope();

            builder.RegisterType<RenvatraHttpSettings>()
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<DecompressingDelegatingHandlerFactory>().As<IDelegatingHandlerFactory>().SingleInstance();
        }
    }

    public class HttpModuleClientFactory : HttpClientFactory
    {
        public HttpModuleClientFactory(IProxyConfigurator proxyConfigurator, IHttpMessageHandlerFactory handlerFactory,
            IHttpSettingsProvider settingsProvider, IEnumerable<IDelegatingHandlerFactory> delegatingHandlerFactories)
            : base(proxyConfigurator, handlerFactory, settingsProvider, delegatingHandlerFactories)
        {
        }

        /// <summary>
        /// Handler retrieval is routed to the base class's CreateHandler.
        /// </summary>
        protected override HttpMessageHandler GetHandler() => base.CreateHandler();
    }
}
