/*
 * Drives a free-spins pick popup in which the player chooses one button and sees how many free
 * spins it hides. ConfigurePopupComponents shows the free spins already held and stores their
 * count. ProcessButtonClick reveals the pick with dog and curtain animations and holds longer when
 * the pick equals the top value of 10. ProcessFinishSequence flies particles to the spin counter,
 * adds the picked spins to the stored count and reveals the unpicked values on the other buttons.
 * A single ActionActivator runs the timed actions and is stopped on dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    [MachinesSceneResource("popups/freespins0/scene.object")]
    public class EnchantedOzWizardPopup : ScatterMinigamePopup
    {
        private const int SpinWinCount = 10;
        private readonly Evtero.Scene.TextSceneObject _spinText;
        private readonly Evtero.Scene.TextSceneObject _winText;
        private readonly Evtero.Scene.SceneObject _dog;
        private readonly Evtero.Scene.SceneObject _particle;

        private int _spinCount;
        /// <summary>
        /// Reused for every timed action; it is stopped before each new action is set, so only one
        /// runs at a time.
        /// </summary>
        private ActionActivator _activator;

        public EnchantedOzWizardPopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _spinText = rootSceneObject.BFSearch<Evtero.Scene.TextSceneObject>("freespins_win");
            _winText = rootSceneObject.BFSearch<Evtero.Scene.TextSceneObject>("total_win");
            _dog = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>("dog");
            _particle = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>("particles_for_free_spins");
            _activator = new ActionActivator(_particle.Game);
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
            _spinText.Text = response.FreeSpins.Count.ToCommaSeparatedString();
            _spinCount = response.FreeSpins.Count;
            _winText.Text = response.FreeSpinsAmount.ToCommaSeparatedString();
        }

        protected async override Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            SetTextValues(PressedButton, clickResult.WinFreeSpinsCount);

            await _dog.PostStateMachineEventAsync("begin_to_run");

            // The curtain index is the position of the first scatter feature whose spin count
            // equals the won count.
            var index = clickResult.ScatterFeatures.ToList().IndexOf(clickResult.ScatterFeatures.First(p => p.FreeSpins == clickResult.WinFreeSpinsCount));
            await _dog.PostStateMachineEventAsync(string.Format("curtain_{0}", index));

            var winWizard = clickResult.WinFreeSpinsCount == SpinWinCount;
            // An ordinary win awaits the button's "win" state; a wizard win posts its state
            // without waiting and instead holds for a fixed 3000-unit empty action.
            if(!winWizard)
                await PressedButton.PostStateMachineEventAsync("win");
            else
            {
                PressedButton.PostStateMachineEvent("wizard_win");

                var action = new TimedAction(new EmptyAction(), 3000.0f);
                var task = WrapActionWithTask(action);

                _activator.Stop();
                _activator.Action = action;
                _activator.Start();

                await task;
            }
        }

        protected async override Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            // Only the first click result is used.
            var result = clickResults[0];

            var action = new SequenceAction(
                new FuncAction(() => _particle.PostStateMachineEvent("on"), true),
                new MoveFromToObject(_particle, PressedButton, _spinText)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
                    .WithDuration(2000),
                new FuncAction(() => _particle.PostStateMachineEvent("off"), true));
            var task = WrapActionWithTask(action);

            _activator.Stop();
            _activator.Action = action;
            _activator.Start();

            await task;

            // The counter shows the stored spins plus the picked ones, for example 8 held and 10
            // won gives 18.
            _spinText.Text = (_spinCount + result.WinFreeSpinsCount).ToCommaSeparatedString();
            // Every feature equal to the won count is left out, so duplicates of the won value are
            // not shown on other buttons.
            var otherResults = result.ScatterFeatures.Where(p => p.FreeSpins != result.WinFreeSpinsCount).ToArray();

            var list = new List<Task>();
            for (int i = 0; i < UnselectedButtons.Count; i++)
            {
                var button = UnselectedButtons[i];
                // Buttons beyond the number of remaining features keep their text and state
                // unchanged.
                if (i < otherResults.Length)
                {
                    var otherresult = otherResults[i];
                    SetTextValues(button, otherresult.FreeSpins);
                    list.Add(button.PostStateMachineEventAsync(otherresult.FreeSpins == SpinWinCount ? "wizard_dim" : "dim"));
                }
            }
            await Task.WhenAll(list);
        }

        private void SetTextValues(Button button, int freeSpinsCount)
        {
            button.FindById<Evtero.Scene.TextSceneObject>("freespins_txt").Text = freeSpinsCount.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Stopping the activator ends any timed action still running when the popup is
            // disposed.
            if (disposing && _activator != null)
            {
                _activator.Stop();
            }
        }
    }
}
