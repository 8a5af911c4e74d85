/*
 * Shared names, icon indexes, panel ids and event ids used by the bet-selector promo repository,
 * the jackpot panel switcher and fake-reel icon replacement.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    public static class BetSelectorPromoConstants
    {
        public const string BetSelectorPromoIconName = "Bet Selector Promo Gold Icon";

        public const int BetSelectorPromoBronzeIconIndex = 23;
        public const int BetSelectorPromoSilverIconIndex = 24;

        public const string BetSelectorPromoJackpotPanelId = "jackpots";
        /// <summary>
        /// Formatted with a bet range id: for example, id 2 gives the state name promo_2.
        /// </summary>
        public const string BetSelectorPromoJackpotPanelStatesPattern = "promo_{0}";

        public const string UpdateJackpotDtoOnBetChangedEventId = "UpdateJackpotDtoOnBetChangedEvent";

        /// <summary>
        /// Position matters wherever this array is indexed: position 0 is bronze, 1 is silver and 2
        /// holds 25.
        /// </summary>
        public static readonly int[] ReplacingPromoWildIconsSource = 
        {
            BetSelectorPromoBronzeIconIndex,
            BetSelectorPromoSilverIconIndex,
            25
        };
    }
}
