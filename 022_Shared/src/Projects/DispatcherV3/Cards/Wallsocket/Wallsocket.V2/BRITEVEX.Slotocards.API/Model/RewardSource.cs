/*
 * Reward source kinds. Unknown is 0, so it is the default value.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public enum RewardSource
    {
        Unknown,
        Collection,
        Album,
        Set
    }
}
