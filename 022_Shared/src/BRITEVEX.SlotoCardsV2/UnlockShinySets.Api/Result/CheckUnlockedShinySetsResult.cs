/*
 * Immutable answer to CheckUnlockedShinySets; it is false whenever the feature is disabled.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Result
{
    public class CheckUnlockedShinySetsResult
    {
        public CheckUnlockedShinySetsResult(bool hasUnlockedShinySets)
        {
            HasUnlockedShinySets = hasUnlockedShinySets;
        }

        public bool HasUnlockedShinySets { get; }
    }
}
