/*
 * Builder for the play flow, routed by UnlockShinySetsPlayRouter and taking
 * UnlockShinySetsShowParameters as input; its registrations come from
 * UnlockShinySetsScopeConfiguration.ConfigurePlayBuilder.
 */
using Autofac;
using Evtero.Threading;
using BRITEVEX.Viper.Extensions.Builder;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Parameters;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Play;

    public class UnlockShinySetsPlayBuilder : ViperFeatureBuilder<UnlockShinySetsPlayRouter, UnlockShinySetsShowParameters>, IUnlockShinySetsPlayBuilder
    {
        public UnlockShinySetsPlayBuilder(ILifetimeScope parentLifetimeScope, IThreadEnvironment threadEnvironment)
            : base(parentLifetimeScope, threadEnvironment)
        {
        }

        protected override void Configuration(ContainerBuilder builder)
        {
            // This is separate from ConfigureFeatureBuilder, so the play scope gets its own
            // registrations.
            UnlockShinySetsScopeConfiguration.ConfigurePlayBuilder(builder);
        }
    }
}
