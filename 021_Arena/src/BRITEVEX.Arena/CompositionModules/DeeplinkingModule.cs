/*
 * Registers deeplink handling. Storage and service are container-wide singletons, controllers are
 * ExternallyOwned, and each deeplink action has its own command class built fresh on each resolve.
 * Three helper classes are bound to their interfaces.
 */
using Autofac;
using BRITEVEX.Arena.Arena.Deeplink;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.Arena.Panels.TopPanelParts;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.CompositionModules
{
    public class DeeplinkingModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // History storage and the service are single instances for the whole container, so any
            // state they hold lasts for the container's lifetime rather than one Authenticated
            // scope.
            builder.RegisterType<DeepLinkHistoryStorage>().SingleInstance();
            builder.RegisterType<DeeplinkingService>().SingleInstance();
            builder.RegisterType<DeeplinkingController>().ExternallyOwned();
            builder.RegisterType<OneConnectDeeplinkingController>().ExternallyOwned();
            builder.RegisterType<DeeplinkingProcessorController>().ExternallyOwned();
            builder.RegisterType<ProcessDeeplinksCommand>();
            builder.RegisterType<OpenBoostersPaymentPageDeeplinkCommand>();
            builder.RegisterType<OpenCoinsPaymentPageDeeplinkCommand>();
            builder.RegisterType<OpenCollectiblesAlbumDeeplinkCommand>();
            builder.RegisterType<OpenPiggyBankDeeplinkCommand>();
            builder.RegisterType<OpenVipBoxDeeplinkCommand>();
            builder.RegisterType<OpenGiftsPopupDeeplinkCommand>();
            builder.RegisterType<ProcessOneConnectDeeplinkCommand>();
            builder.RegisterType<OpenPopupDeeplinkProcessor>().As<IOpenPopupDeeplinkProcessor>();
            builder.RegisterType<DeeplinkBuilder>().As<IDeeplinkBuilder>();
            // IDeeplinksProcessor is bound to DeeplinksProcessorStub, so every consumer of that
            // interface gets this class.
            builder.RegisterType<DeeplinksProcessorStub>().As<IDeeplinksProcessor>();
        }
    }
}
