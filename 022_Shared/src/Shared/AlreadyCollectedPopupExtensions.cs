/*
 * AsStarDiceBonus is an alias that returns whatever popup.AsBonus() returns and applies no setup
 * of its own.
 */
using BRITEVEX.Shared.Gifts.View;

namespace BRITEVEX.Shared
{
    public static class AlreadyCollectedPopupExtensions
    {
        public static AlreadyCollectedPopup AsStarDiceBonus(this AlreadyCollectedPopup popup)
        {
            return popup.AsBonus();
        }
    }
}
