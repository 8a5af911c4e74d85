/*
 * Registers gift-after-purchase services with one instance per lifetime scope tagged
 * "Authenticated". Resolving them outside such a scope makes Autofac throw.
 */
using Autofac;
using Autofac.Core;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.CompositionModules
{
    public class GiftAfterPurchaseModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // The decorator's own IGiftApi constructor argument comes from the registration named
            // "IGiftApi", which must exist. Plain IGiftApi requests receive this decorator.
            builder.RegisterType<GiftAfterPurchaseIGiftApiDecorator>()
                   .WithParameter(ResolvedParameter.ForNamed<IGiftApi>(nameof(IGiftApi)))
                   .As<IGiftApi>()
                   .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<GiftAfterPurchaseCardTypeProvider>()
                   .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<GiftAfterPurchaseSettings>()
                   .InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
