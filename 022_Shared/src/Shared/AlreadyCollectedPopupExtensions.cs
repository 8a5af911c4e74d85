using BRITEVEX.Shared.Gifts.View;

namespace BRITEVEX.Shared
{
    public static class AlreadyCollectedPopupExtensions
    {
        /// <summary>
        /// The popup for a star dice bonus (the journey's bonus) someone already collected: the texts of the first
        /// commit have none of their own for it, so it says what it says for any bonus.
        /// </summary>
        public static AlreadyCollectedPopup AsStarDiceBonus(this AlreadyCollectedPopup popup)
        {
            return popup.AsBonus();
        }
    }
}
