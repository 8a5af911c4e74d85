using BRITEVEX.Viper.Extensions.Builder;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Parameters;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Play;

    /// <summary>Builds the screen that plays the unlocked shiny sets for the show parameters, in its own scope.</summary>
    public interface IUnlockShinySetsPlayBuilder : IViperFeatureBuilder<UnlockShinySetsPlayRouter, UnlockShinySetsShowParameters>
    {
    }
}
