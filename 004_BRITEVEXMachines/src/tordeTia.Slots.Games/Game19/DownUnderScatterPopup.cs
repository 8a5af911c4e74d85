/*
 * Scatter pick popup for Game19. It places itself over the slot scene, shows an intro panel for
 * three seconds, and then lets the player pick one item_N button. The server's PossibleWins are
 * then written on every shown button, and the picked win becomes Result. Callers set it up with
 * the With… methods before it is shown: per-line bet, button positions, shown reels, slot start
 * object and scene scales. _buttons holds every Button sorted by id and is indexed by reel number,
 * while the base Buttons array holds only the shown ones in pick order.
 */
using System;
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
using SYDENOR.Common.UI;
using System.Linq;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game19
{
	[MachinesSceneResource("popups/scatter/scene.object")]
	class DownUnderScatterPopup: SelectOneMinigamePopup<double>
	{
        private const string PopupName = "fs_popup";
        private const string TextFieldName = "win_value";
        private const string ItemPrefix = "item_";

        private const string ShowState = "show";
        private const string WinState = "win";
        private const string DimmedState = "dimmed";
        private const string StaticState = "static";
        private const string HideState = "hide";

        private readonly SceneObject _fsPopup;
        private readonly Button[] _buttons;
        private int[] _reels;
        private double _bet;
        private SceneObject _slotStart;
        private Vector2D[] _positions;
        private Vector2D _popupScaleFactor;
        private Vector2D _scaleFactorCorrection;
        private Vector2D _tournamaniaOffset;

        public DownUnderScatterPopup(SceneObject rootSceneObject, ScatterMinigameRequestorComponent requestor)
            : base(rootSceneObject, requestor, ItemPrefix)
		{
            // Ids sort as strings, so _buttons[n] is item_n only while every id has a single
            // digit.
            _buttons = _sceneObject.FindByType<Button>().OrderBy(b => b.Id.String).ToArray();
            _reels = Enumerable.Range(0, _buttons.Length).ToArray();
            _fsPopup = _sceneObject.FindById<SceneObject>(PopupName);
            ChangeButtons(false);
		}

        /// <summary>
        /// Left empty so the base constructor binds nothing; click handlers are attached in
        /// WithButtonReels once the shown reels are known.
        /// </summary>
        protected override void SubscribeButtons(string buttonIdPrefix)
        {
        }

        public DownUnderScatterPopup WithPerLineBet(double bet)
        {
            _bet = bet;
            return this;
        }

        public DownUnderScatterPopup WithButtonPositions(IEnumerable<Vector2D> positions)
        {
            _positions = positions.ToArray();
            return this;
        }

        /// <summary>
        /// Example: with 5 buttons and reels {0,2,4}, buttons 1 and 3 are hidden and deactivated,
        /// and items 0, 2 and 4 get pick indexes 0, 1 and 2, matching the order of _positions and
        /// PossibleWins.
        /// </summary>
        public DownUnderScatterPopup WithButtonReels(IEnumerable<int> reels)
        {
            var newReels = reels.ToArray();
            var indexesToDisable = _reels.Except(newReels);
            _reels = newReels;
            foreach (var index in indexesToDisable)
            {
                _buttons[index].Visible = false;
                _buttons[index].Active = false;
            }

            int i = 0;
            var list = new List<Button>();
            foreach(var index in newReels)
            {
                var currentIndex = i++;
                var button = _sceneObject.BFSearch<Button>(ItemPrefix + index);
                if (button == null) break;
                button.Clicked += () => OnButtonClickedInternal(button, currentIndex);
                list.Add(button);
            }
            Buttons = list.ToArray();
            
            return this;
        }

        public DownUnderScatterPopup WithSlotStart(SceneObject slotStart)
        {
            _slotStart = slotStart;
            return this;
        }

        public DownUnderScatterPopup WithSlotScenes(SlotScenes slotScenes)
        {
            var popupModel = slotScenes.PopupsScene.Model;
            var reelModel = slotScenes.ReelScene.Model;
            var popupScale = popupModel.Scale;
            var reelScale = reelModel.Scale;

            // Ratio of reel scale to popup scale; for example, reel 0.8 over popup 0.5 gives 1.6.
            // It scales button positions and the intro panel.
            _scaleFactorCorrection = new Vector2D(reelScale.X/popupScale.X, reelScale.Y/popupScale.Y);
            _popupScaleFactor = popupScale;
            _tournamaniaOffset = slotScenes.ReelSceneContainer.Model.Position;

            return this;
        }

        public override async void OnShow()
        {
            var gapi = _slotStart.SceneParent;
            var part = gapi.SceneParent;
            // The popup's origin is the slot start offset plus its parent's position and the reel
            // container's position, multiplied by the popup scale.
            _sceneObject.Model.Position = (_slotStart.Model.Position + gapi.Model.Position + _tournamaniaOffset)*_popupScaleFactor;


            // The panel's position is divided by the correction and its scale multiplied by it; a
            // factor of 2 halves its position and doubles its size.
            _fsPopup.Model.Position *= new Vector2D(1 / _scaleFactorCorrection.X, 1 / _scaleFactorCorrection.Y);
            _fsPopup.Model.Scale *= _scaleFactorCorrection;

            // _positions follows the order of _reels, so position i goes to the button of the i-th
            // shown reel.
            for (int i = 0; i < _reels.Length; i++)
            {
                _buttons[_reels[i]].Model.Position = _positions[i]*_scaleFactorCorrection;
            }

            _fsPopup.Active = true;
            _fsPopup.Visible = true;

            // World parameters are computed against part, the parent of the slot start's parent,
            // before the show states are posted.
            _sceneObject.Model.CalculateWorldParams(part.Model);
            _sceneObject.PostStateMachineEvent(ShowState);
            _fsPopup.PostStateMachineEvent(ShowState);

            // The buttons become touchable only after the panel has shown for 3000 and finished
            // its hide state.
            await GameTimer.Wait(3000);
            await _fsPopup.PostStateMachineEventAsync(HideState);
            _fsPopup.Active = false;
            _fsPopup.Visible = false;

            ChangeButtons(true);
        }

        /// <summary>
        /// PossibleWins[i] follows the order of _reels, so pick index i lines up with it. Each
        /// label shows the win divided by the per-line bet, so 50 at bet 2 reads 25, while Result
        /// keeps 50. The sequence plays the win state and waits for its duration. It then dims the
        /// other buttons during one dimmed-state duration and holds 2000 more before the base
        /// closes the popup.
        /// </summary>
        public override AbstractIntervalAction SelectAction(Button button, int index, SpinMiniGameWinResponse response)
        {
            var list = new List<AbstractIntervalAction>
            {
                new EmptyAction().WithDuration(button.FindStateDuration(DimmedState))
            };
            for (int i = 0; i < _reels.Length; i++)
            {
                var btn = _buttons[_reels[i]];
                var win = response.PossibleWins[i];
                
                SetButtonWinText(btn, win / _bet);
                // Compared by reference; every other button is set to static at once, and only its
                // dimming is deferred into the parallel step.
                if (btn == button)
                {
                    Result = win;
                }
                else
                {
                    btn.PostStateMachineEvent(StaticState);
                    list.Add(new FuncAction(() => btn.PostStateMachineEvent(DimmedState), true));
                }
            }

            return
                new SequenceAction(
                    new FuncAction(() => button.PostStateMachineEvent(WinState), true),
                    new EmptyAction().WithDuration(button.FindStateDuration(WinState)),
                    new ParallelAction(list),
                    new EmptyAction().WithDuration(2000));
        }

        private static void SetButtonWinText(ComplexGameComponent button, double win)
        {
            var tfs = button.FindAllById<TextSceneObject>(TextFieldName);
            foreach (var tf in tfs)
            {
                tf.Text = win.ToCommaSeparatedStringWithFractional();
            }
        }

        /// <summary>
        /// Only the buttons of shown reels change; hidden ones keep their touch state.
        /// </summary>
        private void ChangeButtons(bool touchable)
        {
            foreach (var index in _reels)
            {
                _buttons[index].IsTouchable = touchable;
            }
        }
	}
}
