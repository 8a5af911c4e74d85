/*
 * Builds the feature's scope with UnlockShinySetsFeaturePresenter as its root, taking its
 * registrations from UnlockShinySetsScopeConfiguration.ConfigureFeatureBuilder; it needs no
 * context argument.
 */
using Autofac;
using Evtero.Threading;
using BRITEVEX.Viper.Extensions.Builder;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Presenter;

    public class UnlockShinySetsFeatureBuilder : ViperFeatureBuilderWithoutContext<UnlockShinySetsFeaturePresenter>, IUnlockShinySetsFeatureBuilder
    {
        public UnlockShinySetsFeatureBuilder(ILifetimeScope parentLifetimeScope, IThreadEnvironment threadEnvironment)
            : base(parentLifetimeScope, threadEnvironment)
        {
        }

        protected override void Configuration(ContainerBuilder builder)
        {
            // The base class calls this with the container builder for this feature's scope.
            UnlockShinySetsScopeConfiguration.ConfigureFeatureBuilder(builder);
        }
    }
}
