/*
 * Marker interface that closes IViperFeatureBuilder over UnlockShinySetsPlayRouter and
 * UnlockShinySetsShowParameters, adding no members of its own.
 */
using BRITEVEX.Viper.Extensions.Builder;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Parameters;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Play;

    public interface IUnlockShinySetsPlayBuilder : IViperFeatureBuilder<UnlockShinySetsPlayRouter, UnlockShinySetsShowParameters>
    {
    }
}
