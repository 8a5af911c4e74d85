/*
 * Maps a bonus type to the timer visual state its indicator uses.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Arena.Panels.UI
{
    using BonusType = BRITEVEX.Shared.API.Bonus.BonusType;
    internal static class BonusTypeExt
    {
        public static BonusVisualState GetTimerVisualState(this BonusType bonusType)
        {
            // VipMission and Totd use the star-dice timer; every other type gets the plain timer.
            if (bonusType == BonusType.VipMission || bonusType == BonusType.Totd)
            {
                return BonusVisualState.StarDiceTimer;
            }

            return BonusVisualState.Timer;
        }
    }
}
