/*
 * Autofac registrations for the play-on-low-bet feature: the command binder, the service, the flow
 * commands and the reward popup view.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Machines.PlayOnLowBet.Command;
using BRITEVEX.Machines.PlayOnLowBet.Service;
using BRITEVEX.Machines.PlayOnLowBet.View;
using SM.Segmentation.API;

namespace BRITEVEX.Machines.PlayOnLowBet.Registration
{
    public class PlayOnLowBetModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // A single binder instance sets up the topic's command routes for the whole container.
            builder.RegisterType<PlayOnLowBetCommandBinder>().As<global::EventBus.Extensions.Commands.IEventBusCommandsBinder>().SingleInstance();

            // Feature-gated: the real service or the stub is chosen by the PlayOnLowBet game
            // feature. One instance lives per "Authenticated" lifetime scope, so its
            // once-per-session flag lasts as long as that scope.
            builder.RegisterBasedOnFeature<IPlayOnLowBetService, PlayOnLowBetService, PlayOnLowServiceStub>(GameFeature.PlayOnLowBet)
                .InstancePerMatchingLifetimeScope("Authenticated");

            // The flow commands are registered both as themselves and as IEventBusCommand, so the
            // binder and CommandFactory.Get can resolve them.
            builder.RegisterType<RunOutOfCoinsFlowCommand>().AsSelf().As<global::EventBus.Extensions.Commands.IEventBusCommand>();
            builder.RegisterType<SeahawkRunOutOfCoinsFlowCommand>().AsSelf().As<global::EventBus.Extensions.Commands.IEventBusCommand>();
            builder.RegisterType<CompositeBetRunOutOfCoinsFlowCommand>().AsSelf().As<global::EventBus.Extensions.Commands.IEventBusCommand>();
            builder.RegisterType<GetCoinsForMinBetCommand>();
            builder.RegisterType<PlayOnLowBetProxyCommand>();

            RegisterViews(builder);
        }

        private void RegisterViews(ContainerBuilder builder)
        {
            // ExternallyOwned means the container does not dispose the popup; whoever creates it
            // must do so.
            builder.RegisterType<LowBetRewardPopup>().ExternallyOwned();
        }
    }
}
