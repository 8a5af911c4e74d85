/*
 * Runs the horn pick popup of a scatter minigame by overriding the base popup's hooks.
 * ConfigurePopupComponents shows the pool total and creates the ProgressAnimator, which counts
 * that total up through SetBalance, so it must run before ProcessFinishSequence or Dispose use
 * _animator. ProcessButtonClick reveals the picked horn. ProcessFinishSequence reveals the rest,
 * flies a copy of the picked value to the total and counts the total up to the prize pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
    [MachinesSceneResource("popups/freespins0/scene.object")]
    public class RichesOfAsgardHornPopup : ScatterMinigamePopup 
    {
        private const string TotalWinTextName = "total_win_text";
        private const string FlyingTextName = "flyItem";
        private const string TotalWinPlaceholderName = "placeholder";
        private const string InnerTextName = "win_text";
        private const string HornStateName = "hornStates";

        private const string ButtonWinState = "win";
        private const string ButtonDimState = "dimmed";

        private const string FlyingTextVisibleState = "on";
        private const string FlyingTextHiddenState = "off";

        private const string GoldenState = "gold";

        /// <summary>
        /// The fly step and the count-up each take 2000, then a 3000 delay holds the final total
        /// before the sequence task completes.
        /// </summary>
        private const float TextFlyDuration = 2000;
        private const float TextAnimateDuration = 2000;
        private const float DelayDuration = 3000;

        private TextSceneObject _winText;
        private SceneObject _flyingObject;
        private SceneObject _textPlaceholder;
        private Evtero.Ext.Utils.ProgressAnimator _animator;
        private Evtero.Actions.ActionActivator _activator;

        public RichesOfAsgardHornPopup(SceneObject rootSceneObject) 
            : base(rootSceneObject)
        {
            // Parts are looked up by name under the popup root once, here, and reused by every
            // later call.
            _winText = rootSceneObject.BFSearch<TextSceneObject>(TotalWinTextName);
            _flyingObject = rootSceneObject.BFSearch<SceneObject>(FlyingTextName);
            _textPlaceholder = rootSceneObject.BFSearch<SceneObject>(TotalWinPlaceholderName);
            _activator = new ActionActivator(rootSceneObject.Game);
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
            // Truncate drops the fraction before formatting, so a pool of 1234.7 is shown as 1234;
            // the animator starts from the untruncated size.
            _winText.Text = Math.Truncate(response.MinigamePoolSize).ToCommaSeparatedString();
            _animator = new Evtero.Ext.Utils.ProgressAnimator(
                _winText.Game,
                response.MinigamePoolSize,
                SetBalance,
                null,
                null
            );
        }

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            // The pressed horn and the flying copy show the same multiplier, so the flown text
            // matches the horn it leaves.
            SetText(PressedButton, clickResult.ProgressiveMultiplier);
            SetText(_flyingObject, clickResult.ProgressiveMultiplier);

            // Both sides are cast to int, so fractions are dropped before comparing: with features
            // 2, 5 and 10, a pick of 10 turns gold, and so would a pick of 10.4.
            if ((int)clickResult.ProgressiveMultiplier == clickResult.ScatterFeatures.Max(p => (int)p.ProgressiveMultiplier))
            {
                PressedButton.BFSearch<SceneObject>(HornStateName).PostStateMachineEvent(GoldenState);
            }

            await PressedButton.PostStateMachineEventAsync(ButtonWinState);
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            // Only the first click result is read; its ScatterFeatures supply the values for the
            // other horns.
            var result = clickResults[0];

            var tasks = new List<Task>();
            var dimActions = new List<AbstractIntervalAction>();

            // Leaves out the first feature whose int multiplier equals the pick, so the rest line
            // up with UnselectedButtons in order: features 2, 5, 10 and a pick of 5 give
            // pickedIndex 1, selectedFeatures 2 and 10, and maxRes 10.
            var pickedIndex = result.ScatterFeatures.Select(p => (int)p.ProgressiveMultiplier).ToList().IndexOf((int)result.ProgressiveMultiplier);
            var selectedFeatures = result.ScatterFeatures.Where((p, idx) => idx != pickedIndex).ToArray();
            var maxRes = (int)result.ScatterFeatures.Max(p => (int)p.ProgressiveMultiplier);

            for (var i = 0; i < UnselectedButtons.Count; i++)
            {
                var button = UnselectedButtons[i];
                // With fewer remaining features than unselected buttons, the extra buttons get no
                // value, no gold state and no dim.
                if (i >= selectedFeatures.Length)
                {
                    break;
                }

                var feature = selectedFeatures[i];

                SetText(button, feature.ProgressiveMultiplier);
                if ((int)feature.ProgressiveMultiplier == maxRes)
                {
                    button.BFSearch<SceneObject>(HornStateName).PostStateMachineEvent(GoldenState);
                }

                // Dim tasks are collected, not awaited one by one, so all horns dim together
                // alongside the fly sequence.
                tasks.Add(button.PostStateMachineEventAsync(ButtonDimState));
            }

            // The sequence shows the flying text, moves it from the pressed horn to the
            // placeholder, hides it, starts the count-up, then waits.
            dimActions.Add(new Evtero.Actions.FuncAction(() =>
            {
                _flyingObject.PostStateMachineEvent(FlyingTextVisibleState);
            }, true));

            dimActions.Add(new MinigameEngine.Infrastructure.Executor.CustomAction.MoveFromToObject
            (
                _flyingObject,
                PressedButton,
                _textPlaceholder
            ).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(TextFlyDuration));

            dimActions.Add(new Evtero.Actions.FuncAction(() =>
            {
                _flyingObject.PostStateMachineEvent(FlyingTextHiddenState);
            }, true));

            // The count-up target is truncated the same way as the opening text, so the total ends
            // on a whole number.
            dimActions.Add(new Evtero.Actions.FuncAction(
                () => _animator.Animate(Math.Truncate(result.ProgressivePrizePool), TextAnimateDuration)
            , true));

            dimActions.Add(ActionPlans.Delay(DelayDuration));


            var animationAction = new SequenceAction(dimActions);
            // Joining the sequence's task with the dim tasks makes this method finish only after
            // the horns and the fly-and-count steps are all done.
            tasks.Add(WrapActionWithTask(animationAction));

            // The actions above are only built; nothing runs until the activator is given the
            // sequence and started.
            _activator.Action = animationAction;
            _activator.Start();

            await Task.WhenAll(tasks);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _animator.Dispose();

                // Stopping the activator halts a finish sequence that is still running.
                if(_activator != null)
                    _activator.Stop();
            }
        }

        /// <summary>
        /// Passed to the animator as its update callback, redrawing the total for each counted
        /// value.
        /// </summary>
        internal void SetBalance(double balance)
        {
            _winText.Text = balance.ToCommaSeparatedString();
        }

        /// <summary>
        /// Each horn and the flying object hold their value in a child text named win_text.
        /// </summary>
        private void SetText(ComplexGameComponent holder, double value)
        {
            holder.BFSearch<TextSceneObject>(InnerTextName).Text = value.ToCommaSeparatedString();
        }
    }
}
