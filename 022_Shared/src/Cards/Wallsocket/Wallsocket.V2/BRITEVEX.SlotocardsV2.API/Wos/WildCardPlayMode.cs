/*
 * Play mode values. PlaySpecified is 0, so it is the default value.
 */
namespace BRITEVEX.SlotoCardsV2.API.WildCard
{
    public enum WildCardPlayMode
    {
        PlaySpecified,
        PlayFirstSuccessful,
        PlayAll
    }
}
