/*
 * Runs the seashell pick popup for a scatter minigame, whose prizes are free spin counts. A click
 * writes the won count onto the pressed button, plays the sound, seashell and button win states,
 * waits for the button's win state to finish, and then awaits the multiplier_in state. The finish
 * sequence fills the other buttons with the counts of the unpicked features and dims them. After a
 * fixed delay it plays the root's out state and awaits the mermaid's exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game332.ScatterMinigames
{
    [MachinesSceneResource("popups/mermaid/scene.object")]
    public class MermaidPopup : ScatterMinigamePopup
    {
        /// <summary>
        /// Milliseconds the revealed, dimmed buttons stay visible before the popup plays its exit
        /// states.
        /// </summary>
        private const int FinishDelay = 3000;

        private const string WinState = "win";
        private const string DimState = "dim";
        private const string DownState = "down";
        private const string OutState = "out";
        private const string OutMermaidState = "out_mermaid";
        private const string ShellOutState = "shell_out";
        private const string MultiplierInState = "multiplier_in";

        private const string PickSeashellKey = "pick_seashell";
        private const string ItemSoundsKey = "item_sounds";
        private const string MermaidKey = "mermaid";

        private readonly Evtero.Scene.SceneObject _rootSceneObject;
        private readonly Evtero.Scene.SceneObject _pickSeashell;
        private readonly Evtero.Scene.SceneObject _itemSounds;
        private readonly Evtero.Scene.SceneObject _mermaid;

        public MermaidPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _rootSceneObject = rootSceneObject;

            _pickSeashell = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>(PickSeashellKey);
            _itemSounds = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>(ItemSoundsKey);
            _mermaid = rootSceneObject.BFSearch<Evtero.Scene.SceneObject>(MermaidKey);
        }

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            SetButtonValues(PressedButton, clickResult.WinFreeSpinsCount);

            // Down is posted before win on the same sound object, so the two events reach its
            // state machine in that order.
            _itemSounds.PostStateMachineEvent(DownState);
            _itemSounds.PostStateMachineEvent(WinState);

            _pickSeashell.PostStateMachineEvent(ShellOutState);

            PressedButton.PostStateMachineEvent(WinState);

            // Waits for the pressed button's win state to finish before the seashell's
            // multiplier_in state begins.
            await GameTimer.Wait(PressedButton.FindStateDuration(WinState));

            await _pickSeashell.PostStateMachineEventAsync(MultiplierInState);
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            SpinMiniGameWinResponse result = clickResults[0];
            int selectedIndex = Buttons.IndexOf(PressedButton);

            // Removes the picked feature and keeps the order of the rest, so position N here pairs
            // with the Nth unselected button below.
            List<ScatterFeature> scatterFeatures = result.ScatterFeatures.Where((a, i) => i != selectedIndex).ToList();

            int index = 0;

            // Assumes UnselectedButtons lists buttons in the same order as ScatterFeatures and
            // that there are no more of them than the remaining features.
            foreach (Button button in UnselectedButtons)
            {
                Button lostButton = button;
                ScatterFeature lostResult = scatterFeatures[index];

                SetButtonValues(lostButton, lostResult.FreeSpins);

                index++;
                lostButton.PostStateMachineEvent(DimState);
            }

            // Holds all revealed counts on screen for FinishDelay before the exit.
            await GameTimer.Wait(FinishDelay);

            _rootSceneObject.PostStateMachineEvent(OutState);
            // The root's out event is posted without waiting; the method completes when the
            // mermaid's out state ends.
            await _mermaid.PostStateMachineEventAsync(OutMermaidState);
        }

        /// <summary>
        /// No setup from the spin response is needed, because every shown count comes from the
        /// click results.
        /// </summary>
        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
        }

        /// <summary>
        /// Writes the count into every spins_txt text object found in the button, formatted with
        /// comma separators.
        /// </summary>
        private static void SetButtonValues(Button button, int freeSpins)
        {
            SetMultipleTextboxesText(button.FindAllById<Evtero.Scene.TextSceneObject>("spins_txt"), "{0}", freeSpins.ToCommaSeparatedString());
        }
    }
}
