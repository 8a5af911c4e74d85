/*
 * Marker interface binding IViperFeatureBuilderWithoutContext to UnlockShinySetsFeaturePresenter;
 * it adds no members of its own.
 */
using BRITEVEX.Viper.Extensions.Builder;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Presenter;

    public interface IUnlockShinySetsFeatureBuilder : IViperFeatureBuilderWithoutContext<UnlockShinySetsFeaturePresenter>
    {
    }
}
