/*
 * Trigger type strings, with extension helpers that say which triggers allow gold indication and
 * which support bingo.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
    public static class SlotoCardsV2TriggerTypes
    {
        public const string Payment = "PAYMENT";
        public const string Tutorial = "FINISH_TUTORIAL";
        public const string Gifting = "GIFT";
        public const string LevelUp = "LEVEL_UP";
        public const string WildCard = "WILD_CARD";
        public const string Merge = "MERGE";
        public const string ClansAlbum = "CLANS_ALBUM";
        public const string ClansTrading = "CLANS_TRADING";
        public const string Shiny = "COLLECTIBLES_SHINY";
        public const string ShinyRegularRecompense = "SHINY_REGULAR_RECOMPENSE";
        public const string ShinyMiniGame = "SHINY_SLOTOCITY_HERO";
        public const string SlotoShow = "SLOTOSHOW";
        public const string ShinyWand = "SHINY_WAND";

        /// <summary>
        /// Every trigger except Gifting and Merge allows it, including strings not listed here; the
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        public static bool IsGoldIndicationAllowed(this string triggerType)
        {
            return triggerType != Gifting  && triggerType != Merge;
        }

        /// <summary>
        /// Every trigger except ClansTrading and Merge supports bingo: "GIFT" returns true here but
        /// false from IsGoldIndicationAllowed.
        /// </summary>
        public static bool SupportsBingo(this string triggerType)
        {
            return triggerType != ClansTrading && triggerType != Merge;
        }
    }
}
