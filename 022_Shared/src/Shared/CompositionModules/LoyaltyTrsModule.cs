/*
 * Registers the loyalty and rewards types with Autofac. The six service and settings types share
 * one instance per Authenticated lifetime scope, so resolving them outside a scope with that tag
 * fails. The two OneReward commands get a fresh instance on each resolve.
 */
using Autofac;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Communicator;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.CompositionModules
{
    public class LoyaltyTrsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<LoyaltyService>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<LoyaltySettings>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<TrsSettings>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<TrsService>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<TrsUiCustomizer>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<OneRewardSettings>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            // No lifetime is set here, so Autofac's default of one instance per dependency
            // applies.
            builder.RegisterType<OpenOneRewardWidgetCommand>();

            builder.RegisterType<OpenOneRewardWidgetIfTierUpCommand>();
        }
    }
}
