/*
 * Registers the DrinksOnUs controller, services, presenter and scenes. The override does not call
 * base.Register, so only the registrations listed here are added when it runs.
 */
using Autofac;
using BRITEVEX.Shared.DrinksOnUs;
using BRITEVEX.Shared.DrinksOnUs.Facade;
using BRITEVEX.Shared.DrinksOnUs.Model;
using BRITEVEX.Shared.DrinksOnUs.Views;
using BRITEVEX.Shared.DrinksOnUs.Views.Old;

namespace BRITEVEX.Arena.CompositionModules
{
    public class DrinksOnUsModule : BoostersModule
    {
        public override void Register(ContainerBuilder builder)
        {
            builder.RegisterType<DrinksOnUsController>().ExternallyOwned();
            // Each type marked InstancePerMatchingLifetimeScope("Authenticated") is created once
            // per scope tagged "Authenticated" and shared within it. Autofac throws if one is
            // resolved where no such scope encloses the request.
            builder.RegisterType<DrinksOnUsBonusService>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<DrinksOnUsBonusApiFacade>().As<IDrinkOnUsService>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<DrinkOnUsSettingsFactory>().InstancePerMatchingLifetimeScope("Authenticated");
            // With no lifetime given, every resolve builds a new presenter. Externally owned
            // controllers and scenes are left for the caller to dispose.
            builder.RegisterType<DrinkOnUsPresenter>();
            builder.RegisterType<DrinksOnUsScene>().ExternallyOwned();
            builder.RegisterType<DrinksOnUsSceneOld>().ExternallyOwned();
        }
    }
}
