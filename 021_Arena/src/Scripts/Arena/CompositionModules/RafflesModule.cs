/*
 * Registers the raffles feature. The API, the service and the win-message handler each get one
 * instance per Authenticated scope, and the commands are created anew on each resolve.
 * Controllers, the screen state machine and the tickets-indication command are externally owned,
 * so the container never disposes them and their owner must.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Raffles;
using BRITEVEX.Shared.Raffles.API;
using BRITEVEX.Shared.Raffles.Command;
using BRITEVEX.Shared.Raffles.Controller;
using BRITEVEX.Shared.Raffles.Service;
using BRITEVEX.Shared.Raffles.UI;

namespace BRITEVEX.Arena.CompositionModules
{
    public class RafflesModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<RaffleWinMessageHandler>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
            // Settings are scoped per lifetime scope rather than per Authenticated scope, so each
            // nested scope gets its own instance.
            builder.RegisterType<RafflesSettings>().InstancePerLifetimeScope();
            builder.RegisterType<RafflesPopupController>().ExternallyOwned();
            builder.RegisterType<ShowGotRaffleTicketsPopupCommand>();
            builder.RegisterType<ShowRafflesTutorialPopupCommand>();
            builder.RegisterType<OpenRafflesScreenCommand>();
            builder.RegisterType<ShowRafflesResultsCommand>();
            builder.RegisterType<ShowRaffleTicketsIndicationCommand>().ExternallyOwned();
            builder.RegisterType<RafflesScreenController>().ExternallyOwned();
            builder.RegisterType<RafflesScreenStateMachine>().ExternallyOwned();
            builder.RegisterType<RafflesApi>().As<IRafflesApi>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
            builder.RegisterType<RafflesService>().As<IRafflesService>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
        }
    }
}
