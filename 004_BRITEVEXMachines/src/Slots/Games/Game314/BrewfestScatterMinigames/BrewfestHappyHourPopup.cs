/*
 * Runs the happy-hour scatter pick. A click writes the won free spins on the pressed button, plays
 * its win state and, alongside it, flies a light to the free-spins counter and raises that
 * counter. Finishing reveals and dims the unselected buttons, then waits. ConfigurePopupComponents
 * fills the counter and total win from the spin response.
 */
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
    [MachinesSceneResource("popups/scatter/happyhour/scene.object")]
    public class BrewfestHappyHourPopup : ScatterMinigamePopup
    {
        private const string WinState = "win";
        private const string AminState = "anim";
        private const string DimmedState = "dim";
        private const string DefaultState = "default";
        private const string ShowState = "show";

        /// <summary>
        /// FinishDelay is the pause after the reveal; FlyDuration is the length of the light's
        /// flight to the counter.
        /// </summary>
        private const int FinishDelay = 1500;
        private const int FlyDuration = 850;

        private readonly TextSceneObject _spinText;
        private readonly TextSceneObject _totalWinText;
        private readonly SceneObject _hammer;
        private readonly SceneObject _freespinsContainer;
        private readonly SceneObject _light;

        /// <summary>
        /// Plays the click animation's action sequence on the scene's game.
        /// </summary>
        private readonly ActionActivator _activator;

        public BrewfestHappyHourPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _spinText = rootSceneObject.BFSearch<TextSceneObject>("freespins");
            _totalWinText = rootSceneObject.BFSearch<TextSceneObject>("total");
            _hammer = rootSceneObject.BFSearch<SceneObject>("hammer");
            _freespinsContainer = rootSceneObject.BFSearch<SceneObject>("freespins_container");
            _light = rootSceneObject.BFSearch<SceneObject>("light");

            _activator = new ActionActivator(rootSceneObject.Game);
        }

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            // AnimateUiPanel is not awaited, so the panel animation runs alongside the button's
            // win state, and only the win state is awaited.
            SetButtonValues(PressedButton, clickResult.WinFreeSpinsCount);
            AnimateUiPanel(clickResult);
            await PressedButton.PostStateMachineEventAsync(WinState);
        }

        private async void AnimateUiPanel(SpinMiniGameWinResponse clickResult)
        {
            // The hammer and light jump to the pressed button and the sequence waits for the
            // hammer's show state to end. The light then moves linearly to the counter over
            // FlyDuration while in its anim state, and is reset. Finally the counter becomes
            // TotalFreeSpinCount + 1, so 7 shows 8.
            var actions = new List<AbstractIntervalAction>
            {
                new FuncAction(() => _hammer.Model.Position = PressedButton.Model.Position),
                new FuncAction(() => _light.Model.Position = PressedButton.Model.Position),
                new FuncAction(() => _hammer.PostStateMachineEvent(ShowState)),

                new EmptyAction().WithDuration(_hammer.FindStateDuration(ShowState)),

                (ParallelAction) new ParallelAction(
                    ((MoveToObject) new MoveToObject(_light, _freespinsContainer)
                        .WithInterpolateFunction(Vector2D.LinearInterpolation)).WithDuration(FlyDuration),

                    new FuncAction(() => _light.PostStateMachineEvent(AminState))),

                new FuncAction(() => _light.PostStateMachineEvent(DefaultState)),
                new FuncAction(() => _spinText.Text = (clickResult.TotalFreeSpinCount + 1).ToCommaSeparatedString())
            };

            var sequence = new SequenceAction(actions);
            // The task wrapper is created before the activator starts, so the end of the sequence
            // can be awaited.
            var task = WrapActionWithTask(sequence);
            _activator.Action = sequence;
            _activator.Start();

            await task;
        }

        protected override Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            // Only the first response is read, and an empty list throws. Its ScatterFeatures are
            // indexed the same way as Buttons.
            SpinMiniGameWinResponse responseForPressedButton = clickResults[0];
            int selectedIndex = Buttons.IndexOf(PressedButton);

            // Dropping the pressed index keeps the other features in order: with features a, b, c
            // and button 1 pressed, a and c remain. These are paired by position with
            // UnselectedButtons, and any extra button makes the indexer throw.
            List<ScatterFeature> unselectedFreeSpins = responseForPressedButton.ScatterFeatures
                .Where((_, i) => i != selectedIndex)
                .ToList();

            int j = 0;

            foreach (Button item in UnselectedButtons)
            {
                Button button = item;
                ScatterFeature mgWinResponse = unselectedFreeSpins[j];

                SetButtonValues(button, mgWinResponse.FreeSpins);
                j++;

                button.PostStateMachineEvent(DimmedState);
            }

            return GameTimer.Wait(FinishDelay);
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
            // Shows one more than the number of FreeSpins entries, so 9 entries show 10.
            int freeSpins = response.FreeSpins.Count + 1;
            _spinText.Text = freeSpins.ToCommaSeparatedString();

            double totalWin = response.FreeSpinsAmount;
            _totalWinText.Text = totalWin.ToCommaSeparatedStringWithFractional();
        }

        private static void SetButtonValues(Button button, int freeSpins)
        {
            // Writes the count into every text object with id result inside the button.
            SetMultipleTextboxesText(button.FindAllById<TextSceneObject>("result"), "{0}", freeSpins.ToCommaSeparatedString());
        }
    }
}
