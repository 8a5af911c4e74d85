/*
 * Upper-case names for every SlotoCardType kind except Unknown. Nothing here links the two types,
 * so a kind added to one has to be added to the other by hand.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public static class SlotoCardTypeName
    {
        public const string Ace = "ACE";
        public const string Gold = "GOLD";
        public const string GoldBonus = "GOLD_BONUS";
        public const string Puzzle = "PUZZLE";
        public const string Simple = "SIMPLE";
        public const string Shiny = "SHINY";
    }
}
