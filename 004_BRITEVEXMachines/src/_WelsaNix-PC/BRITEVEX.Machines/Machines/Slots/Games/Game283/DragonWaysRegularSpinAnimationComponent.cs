/*
 * Makes the immediate-stop transition wait either for the reels to stop or, on a stacked-wild
 * spin, for the feature animation's length. A shared field holds whichever wait action applies to
 * the current spin.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using Evtero;
using Evtero.Scene;
using System.Linq;
using static ReelsEngine.BaseGame.ActionPlans;

namespace BRITEVEX.Machines.Slots.Games.Game283
{
    class DragonWaysRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private AbstractIntervalAction _waitForStopAction;

        protected override void OnInitialize()
        {
            // Cleared before base setup so no action from an earlier initialization is reused.
            _waitForStopAction = null;

            var stateMachine = GameEnvironment.GameStateMachine;

            base.OnInitialize();

            // Every spin request starts with the default wait, which lasts until the reel engine
            // reports the slot has stopped.
            stateMachine.MakeRequest.EnterAction = new FuncAction(() =>
                    {
                        _waitForStopAction = Spin.WaitForSlotStop(GameEnvironment.ReelEngine);
                    }, true);

            stateMachine.MakeRequest.ParamedEntered += MakeRequestOnEntered;

            // The lambda reads the field at the moment the animation is requested, so it uses
            // whichever action was stored last.
            stateMachine.ImmediatelyStopToStop.SetLazyAnimation(() => _waitForStopAction);
        }

        private void MakeRequestOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            var windPos = FindWildsStackReel(current.ViewReels);

            // The stacked-wild rule matches the feature component: reel 0 and "no match" (-1) are
            // both skipped.
            if (windPos >= 1)
            {
                var state = $"reel{windPos}";

                var featureObject = GameEnvironment.RootScene.BFSearch<SceneObject>("feature");

                // The delay equals the duration of the feature state's enter action, for example
                // "reel3", so stopping waits for the fire-breath animation. A missing state would
                // throw here.
                _waitForStopAction = Delay(featureObject.StateMachine.FindStateById(state).EnterAction.Duration);

            }
        }

        private int FindWildsStackReel(System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels)
        {
            return viewReels.FindIndex(
                    r =>
                    {
                        return Params.WildIcons.Contains(r[0])
                            && Params.WildIcons.Contains(r[1])
                            && Params.WildIcons.Contains(r[2]);
                    });
        }
    }
}
