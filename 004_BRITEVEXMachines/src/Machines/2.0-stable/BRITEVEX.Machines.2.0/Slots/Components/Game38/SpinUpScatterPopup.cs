/*
 * Shows a pick-one scatter bonus popup whose buttons are laid over the scatter symbols on the
 * reels. The owner must call SetPositions and SetIconsHolder before the popup is shown, since
 * OnShow reads both. When a button is picked, SelectAction prices every button from the server's
 * multipliers and the current bet, plays the reveal, and then waits until the back-to-game button
 * ends it. The result pairs the picked win with whether sharing was requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Extensions.StateMachine.EventBased;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    public class SpinUpScatterPopup : SelectOneMinigamePopup<Tuple<double, SharingPopupResult>>
    {
        private readonly BetManager _betManager;
        /// <summary>
        /// Open-ended wait that ends the reveal sequence; only the back button's handler sets Skip
        /// on it.
        /// </summary>
        private readonly WaitAction _wait = new WaitAction();
        private readonly SceneObject _pages;
        private readonly Button _back;
        private readonly CheckBox _share;
        private SceneObject _iconsHolder;

        private Vector2D[] _positions;

        public SpinUpScatterPopup(SceneObject rootSceneObject, ScatterMinigameRequestorComponent requestor, BetManager betManager)
            : base(rootSceneObject, requestor, "item_")
        {
            _betManager = betManager;
            _pages = _sceneObject.FindById<SceneObject>("pages");
            _back = _sceneObject.FindById<Button>("back_to_game");
            _share = _sceneObject.FindById<CheckBox>("share");
        }

        public SpinUpScatterPopup SetPositions(IEnumerable<Vector2D> positions)
        {
            _positions = positions.ToArray();
            return this;
        }

        public SpinUpScatterPopup SetIconsHolder(SceneObject iconsHolder)
        {
            _iconsHolder = iconsHolder;
            return this;
        }

        public override void OnShow()
        {
            // The popup sits at the icons holder's position offset by that holder's parent, and
            // button i goes to scatter position i, so there must be at least as many buttons as
            // positions.
            var parent = _iconsHolder.SceneParent;
            _sceneObject.Model.Position = _iconsHolder.Model.Position + parent.Model.Position;
            for (var i = 0; i < _positions.Length; ++i)
            {
                Buttons[i].Model.Position = _positions[i];
            }
            // World parameters are recalculated against the holder's parent after the local
            // positions change.
            _sceneObject.Model.CalculateWorldParams(parent.Model);
            _pages.PostStateMachineEvent("girls");
        }

        public override AbstractIntervalAction SelectAction(Button button, int index, SpinMiniGameWinResponse response)
        {
            double totalWin = 0;
            // Starts with an empty action of the dimmed state's length, so the parallel phase
            // lasts at least that long even though the dimming calls only post events.
            var otherButtonsAnimation = new List<AbstractIntervalAction>
            {
                new EmptyAction().WithDuration(button.FindStateDuration("dimmed"))
            };
            for (int i = 0; i < Buttons.Length; ++i)
            {
                var btn = Buttons[i];
                // Each button shows its own win, the multiplier times bet value times lines:
                // multiplier 5, bet 2 and 20 lines give 200. The multiplier is truncated to an int
                // first.
                double win = CalculateWin((int)response.PossibleWins[i]);
                SetButtonWinText(btn, win);
                if (index == i)
                {
                    totalWin = win;
                }
                else
                {
                    // Unpicked buttons go to static at once and are dimmed later, in the parallel
                    // phase after the picked button's win state finishes.
                    btn.PostStateMachineEvent("static");
                    otherButtonsAnimation.Add(new FuncAction(() => btn.PostStateMachineEvent("dimmed")));
                }
            }
            // Result defaults to closing without sharing; the back-button handler changes it to
            // Share if the checkbox is down when clicked.
            Result = new Tuple<double, SharingPopupResult>(totalWin, SharingPopupResult.Close);
            SetTotalWinText(totalWin);
            _back.Clicked += () =>
            {
                if (_share.Down)
                    Result = new Tuple<double, SharingPopupResult>(totalWin, SharingPopupResult.Share);
                _wait.Skip = true;
            };
            // Order: win state, wait for its length, dim the rest, a 2000 pause, show the pages,
            // then wait until back is clicked.
            return new SequenceAction(
                new FuncAction(() => button.PostStateMachineEvent("win")),
                new EmptyAction().WithDuration(button.FindStateDuration("win")),
                new ParallelAction(otherButtonsAnimation),
                new EmptyAction().WithDuration(2000),
                new FuncAction(() => _pages.PostStateMachineEvent("show")),
                _wait);
        }

        protected override void OnBackButton()
        {
            // Closing with null gives no result, which the popup component treats as no win to
            // dispatch.
            DoClose(null);
        }

        private void SetButtonWinText(Button button, double win)
        {
            button.FindById<TextSceneObject>("win_txt").Text = win.ToCommaSeparatedStringWithFractional();
        }

        private void SetTotalWinText(double win)
        {
            _pages.FindById<TextSceneObject>("total_win_text").Text = win.ToCommaSeparatedStringWithFractional();
        }

        private double CalculateWin(int multiplier)
        {
            return multiplier * _betManager.CurrentBet.Value * _betManager.CurrentLines;
        }
    }
}
