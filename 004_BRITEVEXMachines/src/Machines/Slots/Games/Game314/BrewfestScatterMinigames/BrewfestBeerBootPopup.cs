/*
 * Runs a pick-one scatter minigame popup in which each button hides a multiplier sent in the
 * server's click response. On a click, the pressed button shows its multiplier and every button's
 * coin badge is ranked by multiplier. After a delay, the other buttons reveal their values and
 * dim, while an action sequence moves a marker from the pressed button to the win panel and counts
 * the win text up to the prize pool. At the end, the background sound stops and the optional
 * callback set through WithWinPopup is given the result texts.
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

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestScatterMinigames
{
    [MachinesSceneResource("popups/scatter/beer_boot/scene.object")]
    public class BrewfestBeerBootPopup : ScatterMinigamePopup
    {

        /// <summary>
        /// Event names posted to scene state machines; each must match a state the scene defines.
        /// </summary>
        private const string WinState = "click";
        private const string DimmedState = "dim";
        private const string DefaultState = "default";
        private const string ShowState = "show";

        /// <summary>
        /// Used both for the wait before the other buttons are revealed and for the pause inside
        /// the panel sequence.
        /// </summary>
        private const int BetweenAnimationsDelay = 1000;

        private readonly TextSceneObject _winText;
        private readonly SceneObject _alcoholic;
        private readonly SceneObject _shy;
        private readonly BaseSoundSceneObject _bgSound;

        private readonly SceneObject _winPanel;
        private readonly ActionActivator _activator;

		/// <summary>
		/// Receives the formula text, the prize pool text and the multiplier text; when null, no
		/// win popup is shown.
		/// </summary>
		private Func<string, string, string, Task> _winPopup;

	    public BrewfestBeerBootPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _winText = rootSceneObject.BFSearch<TextSceneObject>("total_win_text");
            _winPanel = rootSceneObject.BFSearch<SceneObject>("for_particle");
            _alcoholic = rootSceneObject.BFSearch<SceneObject>("alcoholic");
            _shy = rootSceneObject.BFSearch<SceneObject>("shy");
            _bgSound = rootSceneObject.BFSearch<SceneObject>("sound_bg").GetFirstChild<BaseSoundSceneObject>();

            // Runs the panel action sequence; Dispose stops it.
            _activator = new ActionActivator(rootSceneObject.Game);
        }

	    public override void OnShow()
	    {
		    _bgSound.Play();
	    }

	    protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            SetButtonValues(PressedButton, clickResult.ProgressiveMultiplier);
            SetButtonStates(Buttons, clickResult);

            await StartClickAnimation(clickResult);
        }

        private async Task StartClickAnimation(SpinMiniGameWinResponse clickResult)
        {
            _alcoholic.PostStateMachineEvent(DefaultState);
            // One less than the smallest DrawOrder among Buttons, so orders 3, 4 and 5 give 2 and
            // the pressed button sorts before all of them.
            PressedButton.DrawOrder = Buttons.Select(b => b.DrawOrder).Min() - 1;

            // Started but not awaited yet, so the pressed button's animation runs alongside the
            // reveal and the panel sequence.
            var task = PressedButton.PostStateMachineEventAsync(WinState);

            await StartLoseAnimation(clickResult);

            // AnimateUiPanel is async void and is not awaited, so this method finishes when the
            // pressed button's animation does, not the panel's.
            AnimateUiPanel(clickResult);

            await task;
        }

        private async Task StartLoseAnimation(SpinMiniGameWinResponse clickResult)
        {
            await GameTimer.Wait(BetweenAnimationsDelay);

            var packet = clickResult;
            var selectedIndex = Buttons.IndexOf(PressedButton);
            // Drops the pressed button's entry and keeps the rest in order: with three features
            // and selectedIndex 1, entries 0 and 2 remain and are matched by position to
            // UnselectedButtons.
            var notEmptyPickedValues = packet.ScatterFeatures.Where((a, i) => i != selectedIndex).ToList();
            
			int index = 0;
            foreach (var unselected in UnselectedButtons)
            {
                var button = unselected;
                var pic = notEmptyPickedValues[index];
                SetButtonValues(button, pic.ProgressiveMultiplier);
                index++;
                button.PostStateMachineEvent(DimmedState);
            }
        }

        private async void AnimateUiPanel(SpinMiniGameWinResponse clickResult)
        {
            var actions = new List<AbstractIntervalAction>();
            // The very short duration snaps the marker onto the pressed button before the pause.
            actions.Add(new MoveToObject(_shy, PressedButton).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(10));
            actions.Add(new EmptyAction().WithDuration(BetweenAnimationsDelay));
            // The marker's show state is posted as it starts moving toward the win panel.
            actions.Add(new ParallelAction(
                    new FuncAction(() => _shy.PostStateMachineEvent(ShowState)),
                    new MoveToObject(_shy, _winPanel).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(700)));
            actions.Add(new FuncAction(() => _shy.PostStateMachineEvent(DefaultState)));

            // Counts from the pool size to the prize pool, rewriting the win text on each value
            // change.
            var valueChange = new InterpolateAction<double>()
                .WithParameters(700, InitResponse.MinigamePoolSize, clickResult.ProgressivePrizePool, MathHelper.LinearInterpolation);

            valueChange.ValueChange += r => _winText.Text = r.ToCommaSeparatedStringWithFractional();

            actions.Add(valueChange);
            
            SequenceAction sequenceAction = new SequenceAction(actions);
            // Wrapped before the activator starts, so the returned task can observe the sequence's
            // completion.
            var task = WrapActionWithTask(sequenceAction);
			
            _activator.Action = sequenceAction;
            _activator.Start();

            await task;
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            _bgSound.Stop();

            await ShowWinPopup();
        }

		private void SetButtonStates(List<Button> buttons, SpinMiniGameWinResponse clickResult)
        {
			// Pairs each feature's index with its multiplier and sorts by multiplier, highest
			// first. With multipliers 2, 5 and 3, button 1 gets gold, button 2 silver and button 0
			// bronze. OrderByDescending is stable, so ties keep their original order.
			var packet = clickResult.ScatterFeatures.Select((f, i) => new { Index = i, Multiplier = f.ProgressiveMultiplier }).OrderByDescending(i => i.Multiplier).ToArray();
			for (int i = 0; i < packet.Length; i++)
            {
				buttons[packet[i].Index].BFSearch<SceneObject>("coins").PostStateMachineEvent(GetStateByIndex(i));
            }
        }

        private string GetStateByIndex(int stateIndex)
        {
            switch (stateIndex)
            {
                case 0: return "gold";
                case 1: return "silver";
                default: return "bronze";
            }
        }

        private Task ShowWinPopup()
        {
			// A completed task lets the finish sequence end at once when no popup callback was
			// set.
			if (_winPopup == null)
			{
				return TaskUtils.CompletedTask;
			}
			return _winPopup(GetFormula(),
							 MiniGameResult.ProgressivePrizePool.ToCommaSeparatedStringWithFractional(),
							 MiniGameResult.ProgressiveMultiplier.ToString());
        }

		private string GetFormula()
        {
			// Builds "pool size X multiplier = prize pool" from the final result.
			return string.Format("{0} X {1} = {2}", InitResponse.MinigamePoolSize.ToCommaSeparatedStringWithFractional(), MiniGameResult.ProgressiveMultiplier, MiniGameResult.ProgressivePrizePool.ToCommaSeparatedStringWithFractional());
        }

		protected override void ConfigurePopupComponents(SpinResponseEx response)
		{
			// Starts the win text at the pool size, the same value the counter later counts from.
			_winText.Text = response.MinigamePoolSize.ToCommaSeparatedStringWithFractional();
		}

		private static void SetButtonValues(Button button, double multiplier)
        {
			SetMultipleTextboxesText(button.FindAllById<TextSceneObject>("score"), "x{0}", multiplier);
        }

		/// <summary>
		/// Returns this so the call can be chained after construction.
		/// </summary>
		public BrewfestBeerBootPopup WithWinPopup(Func<string, string, string, Task> showPopupAction)
		{
			_winPopup = showPopupAction;
			return this;
		}
		
		#region Disposing

		protected override void Dispose(bool disposing)
		{
			// Repeated calls do nothing once the popup is disposed.
			if (IsDisposed)
			{
				return;
			}
			base.Dispose(disposing);

			// The activator is stopped only on explicit disposal, not from a finalizer.
			if (!disposing)
			{
				return;
			}

			if (_activator != null)
			{
				_activator.Stop();
			}
		}

		#endregion

	}
}
