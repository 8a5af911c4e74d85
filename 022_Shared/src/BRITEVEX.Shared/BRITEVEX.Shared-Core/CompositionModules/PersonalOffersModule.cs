/*
 * Registers the personal offers types with Autofac; the service, its API wrapper and the user
 * offer filter each get one shared instance per lifetime scope tagged "Authenticated".
 */
using Autofac;
using BRITEVEX.Shared.PersonalOffers.Controller;
using BRITEVEX.Shared.PersonalOffers.Service;

namespace BRITEVEX.Shared.CompositionModules
{
    public class PersonalOffersModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PersonalOffersService>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PersonalOffersServiceApiWrapper>().InstancePerMatchingLifetimeScope("Authenticated");
            // A new controller is built on each resolve; the container never disposes it and fills
            // its settable properties by injection.
            builder.RegisterType<BuyPersonalOfferController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<UserOfferFilter>().InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
