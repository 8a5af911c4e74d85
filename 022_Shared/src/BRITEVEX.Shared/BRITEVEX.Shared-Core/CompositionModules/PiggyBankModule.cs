/*
 * Registers the piggy bank types with Autofac. The service is registered against
 * GameFeature.PiggyBank with both a full and a stub implementation, and it shares each
 * "Authenticated" tagged scope with its API wrapper.
 */
using Autofac;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.PiggyBank.Service;
using BRITEVEX.Shared.Payments.Controller;

namespace BRITEVEX.Shared.CompositionModules
{
    public class PiggyBankModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<BuyBreakPiggyBankController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterBasedOnFeature<IPiggyBankService, PiggyBankService, PiggyBankServiceStub>(
                    GameFeature.PiggyBank)
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PiggyBankServiceApiWrapper>().InstancePerMatchingLifetimeScope("Authenticated");
            // No lifetime is given, so each resolve yields a new command.
            builder.RegisterType<BuyBreakPiggyBankCommand>();
        }
    }
}
