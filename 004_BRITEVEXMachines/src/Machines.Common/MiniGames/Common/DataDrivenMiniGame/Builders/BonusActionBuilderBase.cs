/*
 * Abstract contract that turns a bonus view and the current bonus DTO into one interval action for
 * each phase: start, restore, item click, server response and finish.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public abstract class BonusActionBuilderBase
    {
        public abstract AbstractIntervalAction BuildStartAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto);

        public abstract AbstractIntervalAction BuildRestoreAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto);

        /// <summary>
        /// selectedIndex is the position of the chosen item among the view's items.
        /// </summary>
        public abstract AbstractIntervalAction BuildItemClickAnimation(BonusViewBase bonusView, int selectedIndex,
            BonusDtoBase bonusDtoBase);

        public abstract AbstractIntervalAction BuildResponseAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto);

        public abstract AbstractIntervalAction BuildFinishAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto);
    }
}
