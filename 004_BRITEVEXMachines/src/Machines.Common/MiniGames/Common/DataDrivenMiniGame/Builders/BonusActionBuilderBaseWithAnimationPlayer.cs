/*
 * Abstract builder for the animation-player scenario: one interval action for each bonus phase.
 * Each method also receives the player as IChannelControllable, so the built action can work with
 * its channels.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Builders
{
    public abstract class BonusActionBuilderBaseWithAnimationPlayer
    {
        /// <summary>
        /// BonusOneRoundScenarioWithAnimationPlayer passes its own player here and plays the result
        /// on the start channel.
        /// </summary>
        public abstract AbstractIntervalAction BuildStartAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto, IChannelControllable animationPlayer);

        public abstract AbstractIntervalAction BuildRestoreAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto, IChannelControllable animationPlayer);

        public abstract AbstractIntervalAction BuildItemClickAnimation(BonusViewBase bonusView, int selectedIndex,
            BonusDtoBase bonusDtoBase, IChannelControllable animationPlayer);

        public abstract AbstractIntervalAction BuildResponseAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto, IChannelControllable animationPlayer);

        public abstract AbstractIntervalAction BuildFinishAnimation(BonusViewBase bonusView,
            BonusDtoBase bonusGameDto, IChannelControllable animationPlayer);
    }
}
