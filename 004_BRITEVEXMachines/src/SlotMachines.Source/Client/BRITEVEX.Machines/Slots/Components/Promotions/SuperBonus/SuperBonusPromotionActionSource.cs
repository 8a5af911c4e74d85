/*
 * Builds the animation that plays when the super bonus progress bar advances. The chain is: a
 * fixed delay, the flying icons from the given reel positions, the panel bonus icon, and a shimmer
 * whose state length sets how long the bar fills. It then writes the final value to the view and,
 * only on a super bonus, waits for the super bonus icon. The view and the progress size come from
 * the constructor and are shared by every call.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Actions.SlotInterval;
using Evtero.Ext;
using Evtero.Ext.Actions;
using Evtero.Ext.Utils;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using DelayAction = BRITEVEX.Machines.Slots.Components.Actions.DelayAction;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperBonus
{
    internal class SuperBonusPromotionActionSource
    {
        private readonly SuperBonusPromotionView _view;
        private readonly float _progressSize;

        public SuperBonusPromotionActionSource(SuperBonusPromotionView view, float progressSize)
        {
            _view = view;
            _progressSize = progressSize;
        }

        public AbstractIntervalAction GetProgressAction(float toProgress, bool isSuperBonus,
            int[] superBonusIconsPositionsOnReels)
        {
            // The length of the shimmer's "play" state is used as the bar's fill duration, so the
            // fill and the shimmer run for the same time.
            var duration = _view.PanelShimmer.FindStateDuration("play");
            
            AbstractIntervalAction waitSuperBonusFrame;
            if (isSuperBonus)
            {
                // The state machine is read through a lambda, so it is looked up only when the
                // action runs.
                waitSuperBonusFrame = new WaitStateAction("play", ()=>_view.PanelSuperBonusIcon.StateMachine);
            }
            else
            {
                waitSuperBonusFrame = new EmptyIntervalAction(0);
            }

            AbstractIntervalAction flyingIconsAction = GetFlyingIconsAction(superBonusIconsPositionsOnReels);

            // Returns null when the view has no progress bar, so callers must be ready for a null
            // action.
            return _view.ProgressBar != null ? new SeriesAction(
                new DelayAction(1000),
                flyingIconsAction,
                new WaitStateAction("play", () => _view.PanelBonusIcon.StateMachine),
                new ChangeStateAction("play", () => _view.PanelShimmer.StateMachine),
                new AnimateProgressBarValueAction(_view.ProgressBar, toProgress, duration),
                new FuncIntervalAction(() => _view.SetProgress(toProgress, _progressSize)),
                waitSuperBonusFrame
            ) : null;
        }

        private AbstractIntervalAction GetFlyingIconsAction(int[] superBonusIconsPositionsOnReels)
        {
            // The sound and every icon animation are added to one parallel builder, so they start
            // together and the built action ends when the longest one finishes.
            IActionBuilder playAction = ParallelActionBuilder.CreateActionBuilder();

            playAction.Add(new PlaySoundOnceAction(() => _view.FlyingIconsSound, true, true));
            // Each position is used as an index into FlyingIcons. The lookup happens inside the
            // lambda, so an index out of range fails only when the action runs.
            foreach (int i in superBonusIconsPositionsOnReels)
                playAction.Add(new WaitStateAction("play", () => _view.FlyingIcons[i].StateMachine));

            return playAction.Build();
        }
    }
}
