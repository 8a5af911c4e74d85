using BRITEVEX.Viper.Extensions.Builder;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Presenter;

    /// <summary>Builds the unlock-shiny-sets feature root (its presenter watches for unlocked sets) in its own scope.</summary>
    public interface IUnlockShinySetsFeatureBuilder : IViperFeatureBuilderWithoutContext<UnlockShinySetsFeaturePresenter>
    {
    }
}
