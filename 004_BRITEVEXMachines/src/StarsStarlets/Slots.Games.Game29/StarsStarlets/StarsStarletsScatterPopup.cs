/*
 * Shows a pick-one scatter popup over the reels. The builder methods supply button positions, the
 * slot start object and the scene scales, and they must be called before OnShow. OnShow positions
 * and scales the popup and its buttons and shows it; after a wait it hides the inner free-spins
 * panel and makes the buttons touchable. SelectAction then reveals every button's free-spin value
 * and animates the chosen one as the win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    public class StarsStarletsScatterPopup : SelectOneMinigamePopup<int>
    {
        public StarsStarletsScatterPopup(SceneObject rootSceneObject, ScatterMinigameRequestorComponent requestor) : base(rootSceneObject, requestor, "item_")
        {
            // Buttons stay untouchable until OnShow has finished its wait, so no pick can happen
            // while the intro panel is showing.
            _buttons = _sceneObject.FindByType<Button>().ToArray();
            _fsPopup = _sceneObject.FindById<SceneObject>("fs_popup");
            ChangeButtons(false);
        }

        private SceneObject _slotStart;
        private Vector2D[] _positions;
        private Vector2D _popupScaleFactor;
        private Vector2D _scaleFactorCorrection;
        private readonly Button[] _buttons;
        private readonly SceneObject _fsPopup;
        private Vector2D _tournamaniaOffset;

        public StarsStarletsScatterPopup WithButtonPositions(IEnumerable<Vector2D> positions)
        {
            _positions = positions.ToArray();
            return this;
        }

        public StarsStarletsScatterPopup WithSlotStart(SceneObject slotStart)
        {
            _slotStart = slotStart;

            return this;
        }

        public StarsStarletsScatterPopup WithSlotScenes(SlotScenes slotScenes)
        {
            var popupsSceneScale = slotScenes.PopupsScene.Model.Scale;
            var reelSceneScale = slotScenes.ReelScene.Model.Scale;
            // Ratio of reel-scene scale to popups-scene scale on each axis; for example, a reel
            // scale of 1 and a popups scale of 0.5 give a correction of 2.
            _scaleFactorCorrection = new Vector2D(reelSceneScale.X/popupsSceneScale.X, reelSceneScale.Y/popupsSceneScale.Y);
            _popupScaleFactor = popupsSceneScale;
            
            // Position of the reel scene container, added to the popup position in OnShow.
            _tournamaniaOffset = slotScenes.ReelSceneContainer.Model.Position;
            return this;
        }

        public override async void OnShow()
        {
            var tournamaniaScene = _slotStart.SceneParent;
            var tournamaniaScenesParent = tournamaniaScene.SceneParent;

            // Sums the slot start's position, its parent scene's position and the container
            // offset, then scales the result by the popups scene scale to place the popup.
            _sceneObject.Model.Position = (_slotStart.Model.Position + tournamaniaScene.Model.Position + _tournamaniaOffset) * _popupScaleFactor;

            // With a correction of 2, the panel's position is halved and its scale is doubled.
            _fsPopup.Model.Position *= new Vector2D(1.0f / _scaleFactorCorrection.X, 1.0f / _scaleFactorCorrection.Y);
            _fsPopup.Model.Scale *= _scaleFactorCorrection;

            // Buttons is indexed up to the length of the positions array, so it needs at least as
            // many buttons as positions given.
            for (int i = 0; i < _positions.Length; i++)
            	{
                    Buttons[i].Model.Position = _positions[i] * _scaleFactorCorrection;
            	}

            // World parameters are recalculated against the model of the slot start's grandparent
            // scene.
            _sceneObject.Model.CalculateWorldParams(tournamaniaScenesParent.Model);
            _sceneObject.PostStateMachineEvent("show");
            _fsPopup.PostStateMachineEvent("show");

            // OnShow is async void, so control returns to the caller at this wait, and the panel
            // hide and button enabling happen afterwards.
            await GameTimer.Wait(4000);
            _fsPopup.PostStateMachineEvent("hide");
            ChangeButtons(true);
        }

        /// <summary>
        /// Writes each button's free-spin value from the scatter feature at the same index and sets
        /// Result from the chosen one. Buttons that were not chosen switch to "static" while the
        /// action is built, and their "dimmed" events are queued to fire together.
        /// </summary>
        public override AbstractIntervalAction SelectAction(Button button, int index,
            SpinMiniGameWinResponse response)
        {
            // This empty wait makes the parallel dimming step last at least as long as the chosen
            // button's "dimmed" state.
            var list = new List<AbstractIntervalAction>{new EmptyAction().WithDuration(button.FindStateDuration(FastString.Make("dimmed")))};
            for (int i = 0; i < Buttons.Length; i++)
            {
                var btn = Buttons[i];
                SetButtonWinText(btn, response.ScatterFeatures[i].FreeSpins);
                if (i == index)
                {
                    Result = response.ScatterFeatures[i].FreeSpins;
                    continue;
                }
                btn.PostStateMachineEvent("static");

                list.Add(new
                    FuncAction(
                    () =>
                    {
                        (btn).PostStateMachineEvent("dimmed");
                    }, true));
            }

            // Plays the win state, waits its length, dims the other buttons, then holds for 2000
            // before finishing.
            return new SequenceAction(
                 new FuncAction(() => { (button).PostStateMachineEvent("win"); }, true),
                 new EmptyAction().WithDuration(button.FindStateDuration(FastString.Make("win"))),
                 new ParallelAction(list), 
                 new EmptyAction().WithDuration(2000)
            );
        }

        /// <summary>
        /// Formats the value with comma separators and its fractional part into the button's
        /// free_spins_value text.
        /// </summary>
        private static void SetButtonWinText(ComplexGameComponent button, double win)
        {
            button.FindById<TextSceneObject>("free_spins_value").Text =
                 win.ToCommaSeparatedStringWithFractional();
        }
        /// <summary>
        /// Toggles touch on every button found in the popup scene at construction.
        /// </summary>
        private void ChangeButtons(bool touchable)
        {
            foreach (var _button in _buttons)
                _button.IsTouchable = touchable;
        }
    }
}
