/*
 * Enumerates card kinds; Unknown is first, so it is the default value (0).
 */
namespace BRITEVEX.SlotoCardsV2.Common.Model.Config
{
    public enum SlotoCardType
    {
	    Unknown,
	    Simple,
	    Gold,
	    Ace,
	    Puzzle,
	    Shiny
    }
}
