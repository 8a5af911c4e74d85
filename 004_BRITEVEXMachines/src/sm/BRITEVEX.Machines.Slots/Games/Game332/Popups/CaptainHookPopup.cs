/*
 * Runs the hook pick popup for a scatter minigame and counts the picked prize up on screen.
 * ConfigurePopupComponents stores the total bet from the spin response. On a click, AnimateUiPanel
 * builds one action sequence: it plays the picked item's win state, then counts the score text and
 * the pressed button's arrow bar up to bet times multiplier in one to three segments.
 * ProcessButtonClick awaits that sequence through a task. ProcessFinishSequence then writes the
 * prizes of the other choices into lose_score_N texts and plays the closing animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game332.ScatterMinigames
{
    [MachinesSceneResource("popups/hook/scene.object")]
    public class CaptainHookPopup : ScatterMinigamePopup
    {
        /// <summary>
        /// The {0} in both patterns is filled with a zero-based index: the picked button's index
        /// for win_ and the position among the unpicked features for lose_score_.
        /// </summary>
        private const string WinStatePattern = "win_{0}";
        private const string ShowState = "show";
        private const string EndAminState = "end_anim";
        private const string LoseScorePattern = "lose_score_{0}";
        private const string ArrowsKey = "arrows";
        private const string OnState = "on";
        private const string OffState = "off";
        
        /// <summary>
        /// Milliseconds for each count-up segment, and the pause after each segment.
        /// </summary>
        private const int WatchesAnimationDuration = 1300;
        private const int WaitDuration = 1500;

        /// <summary>
        /// Upper bound for Random.Next, so the count-up is split into 1, 2 or 3 segments.
        /// </summary>
        private const int MaxStepsCount = 3;

        private readonly Evtero.Scene.SceneObject _winAnim;
        private readonly Evtero.Scene.SceneObject _bigWin;
        private readonly Evtero.Scene.SceneObject _itemsPanel;
        private readonly Evtero.Scene.SceneObject _arrowSound;

        private readonly ActionActivator _activator;

        /// <summary>
        /// Bet value times lines, set in ConfigurePopupComponents and read by both the click
        /// animation and the finish sequence; until then it stays 0 and every shown amount is 0.
        /// </summary>
        private double _totalBet;

        public CaptainHookPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _winAnim = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>("win_anim");
            _bigWin = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>("big_win");
            _itemsPanel = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>("items");
            _arrowSound = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>("arrow_sound");

            _activator = new ActionActivator(rootSceneObject.Game);
        }

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            await AnimateUiPanel(clickResult);
        }

        private Task AnimateUiPanel(SpinMiniGameWinResponse clickResult)
        {
            // The pressed button's position in Buttons is also its index into ScatterFeatures and
            // the win_{0} state.
            int selectedIndex = Buttons.IndexOf(PressedButton);

            // Writes the picked multiplier back into the response object, so later readers of
            // clickResult see it.
            clickResult.WinBetMultiplier = clickResult.ScatterFeatures[selectedIndex].BetMultiplier;

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
            {
                new FuncAction(() =>
                {
                    _itemsPanel.PostStateMachineEvent(string.Format(WinStatePattern, selectedIndex));
                }, true),
                new EmptyAction().WithDuration(_itemsPanel.FindStateDuration(string.Format(WinStatePattern, selectedIndex)))
            };

            double totalWin = _totalBet * clickResult.WinBetMultiplier;

            ProgressBar progressBar = PressedButton.BFSearch<ProgressBar>(ArrowsKey);
            Evtero.Scene.TextSceneObject scoreText = _bigWin.BFSearch<Evtero.Scene.TextSceneObject>("win_score");

            // steps is 0, 1 or 2; the loop adds steps segments and one final segment follows.
            int steps = new Random().Next(MaxStepsCount);

            // The bar's maximum is set so that the fill it reaches is 1/(3 - steps): with totalWin
            // 600, steps 0 gives max 1800 (a third full), steps 1 gives 1200 (half), and steps 2
            // gives 600 (full).
            progressBar.Numeric.Max = (float) (totalWin * (MaxStepsCount - steps));

            // Example: totalWin 600 and steps 2 give distance 200, so the loop counts 0→200 and
            // 200→400 and the final segment counts 400→600.
            double distance = totalWin / (steps + 1);

            for (int i = 0; i < steps; i++)
            {
                actions.Add(GetWatchesAnimation(progressBar, scoreText, distance * i, distance + distance * i));
                actions.Add(new EmptyAction().WithDuration(WaitDuration));
            }

            // The last segment always ends exactly at totalWin, so rounding in distance never
            // leaves the display short.
            actions.Add(GetWatchesAnimation(progressBar, scoreText, totalWin - distance, totalWin));
            actions.Add(new EmptyAction().WithDuration(WaitDuration));

            SequenceAction sequence = new SequenceAction(actions);

            // The task is taken from the sequence before the activator starts it; this task is
            // what ProcessButtonClick awaits.
            Task task = WrapActionWithTask(sequence);

            _activator.Action = sequence;
            _activator.Start();

            return task;
        }

        /// <summary>
        /// Turns the arrow sound on, interpolates linearly from start to end over
        /// WatchesAnimationDuration while updating both the text and the bar, then turns the sound
        /// off.
        /// </summary>
        private AbstractIntervalAction GetWatchesAnimation(ProgressBar progressBar, Evtero.Scene.TextSceneObject score, double start, double end)
        {
            var action = new InterpolateAction<double>().WithParameters(WatchesAnimationDuration, start, end, MathHelper.LinearInterpolation);

            action.ValueChange += (v) =>
            {
                score.Text = v.ToCommaSeparatedString();
                progressBar.Numeric.Value = (float) v;
            };

            return new SeriesAction(new FuncAction(() =>
            {
                _arrowSound.PostStateMachineEvent(OnState);
            }, true), action, new FuncAction(() =>
            {
                _arrowSound.PostStateMachineEvent(OffState);
            }, true));
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            SpinMiniGameWinResponse result = clickResults[0];
            int selectedIndex = Buttons.IndexOf(PressedButton);

            // Drops the picked feature and keeps the order of the rest; with 3 features and index
            // 1 picked, lose_score_0 shows feature 0 and lose_score_1 shows feature 2.
            List<ScatterFeature> scatterFeatures = result.ScatterFeatures.Where((a, i) => i != selectedIndex).ToList();

            for (int i = 0; i < scatterFeatures.Count; i++)
            {
                SetTextValue(_bigWin.BFSearch<Evtero.Scene.TextSceneObject>(string.Format(LoseScorePattern, i)), _totalBet * scatterFeatures[i].BetMultiplier);
            }

            _bigWin.PostStateMachineEvent(EndAminState);
            _winAnim.PostStateMachineEvent(ShowState);

            // Returns only once the win animation's show state has had time to play.
            await GameTimer.Wait(_winAnim.FindStateDuration(ShowState));
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
            _totalBet = response.Bet.BetValue * response.Bet.Lines;
        }
        
        private void SetTextValue(Evtero.Scene.TextSceneObject txtObject, double totalWin)
        {
            txtObject.Text = totalWin.ToCommaSeparatedString();
        }
    }
}
