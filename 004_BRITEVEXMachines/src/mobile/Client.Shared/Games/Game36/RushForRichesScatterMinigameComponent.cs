/*
 * Runs a pick-one scatter bonus. On entry it computes the total bet, shows the scatter panel and
 * popup items, plays a "start" animation on every button, and only then makes the buttons
 * touchable. Releasing a button locks input and requests the result for that index. A win response
 * reveals the picked multiplier, dims and labels the rest, and shows a popup with the formula. The
 * state machine is then restarted with the updated response; any other response resumes it. The
 * _totalBet field is set on entry and divides every win shown afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Model;
using Evtero.SceneV2.Widgets;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using SYDENOR.Common.Controllers.Infra;
using Button = Evtero.SceneV2.Widgets.Button;

namespace BRITEVEX.Machines.Slots.Games.Game36
{
    public class RushForRichesScatterMinigameComponent : ExternalScatterMinigameComponent
    {
        private const string _startState = "start";
        /// <summary>
        /// Bet value times lines, set in ScatterEntering; every displayed multiplier is a possible
        /// win divided by this value.
        /// </summary>
        private double _totalBet;

        public RushForRichesScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor,
            MachinesUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            GameSession gameSession,
            ScatterBottomPanelComponent defaultBottomPanelComponent)
            : base(scatterMinigameRequestor, uiFactory, overlayFactory, gameSession, defaultBottomPanelComponent)
        {
        }

        protected override async void OnButtonTouchUp(SceneObject obj, Touch arg1, Touch ag2)
        {
            // The button's position in the list is both the index sent to the requestor and the
            // index into PossibleWins.
            var selectedIndex = _scatterIconsWithButtons.IndexOf((Button)obj);
            // Input is locked before the awaited request, so further touches cannot start a second
            // request while this one is pending.
            MakePopupScatterItemsUntouchable();

            if (_soundClick != null)
            {
                _soundClick.PostStateMachineEvent("play");
            }

            var response = await _scatterMinigameRequestor.DoRequest(selectedIndex);
            if (response is SpinMiniGameWinResponse)
            {
                await StartWinAnimation(response, obj, selectedIndex);

                await StartDimAnimantion(response, selectedIndex);

                // A 1.5 second pause keeps the revealed values on screen before the background
                // sound stops and the popup opens.
                await GameTimer.Wait(1500);

                if (_soundBg != null)
                {
                    _soundBg.PostStateMachineEvent("off");
                }
                var state = StateMachine.MakeRequest.CurrentResponse;

                // For example, a win of 500 on a total bet of 100 produces the text "5 x 100 =
                // 500", with the library's number formatting.
                var winAmount = response.PossibleWins[selectedIndex];
                var formulaText = string.Format("{0} x {1} = {2}", (winAmount / _totalBet).ToCommaSeparatedString(), _totalBet.ToCommaSeparatedStringWithFractional(), winAmount.ToCommaSeparatedStringWithFractional());
                state.WinType = response.WinType;
                // A free-spins multiplier above zero means the scatter win is also added to the
                // running free-spins amount.
                if (state.FreeSpinsMultiplier > 0) state.FreeSpinsAmount += winAmount;
                await ShowScatterResult(winAmount, formulaText);
                state.IsScatter = false;
                StateMachine.DoStart(state);
            }
            else
            {
                StateMachine.Resume();
            }
            // Called on both the win path and the resume path.
            ScatterExited();
        }

        protected override void ResetScatterStates()
        {
            foreach (var button in _scatterIconsWithButtons)
            {
                button.PostStateMachineEvent(_stateDefault);
            }
        }

        /// <summary>
        /// Posts "start" to every button at once and completes only when all of their animations
        /// have finished.
        /// </summary>
        private async Task PlayStartAnimation()
        {
            var tasks = _scatterIconsWithButtons.Select(scatterIcon => scatterIcon.PostStateMachineEventAsync(_startState)).ToList();
            await Task.WhenAll(tasks);
        }
        private void SetUpStateToButtons()
        {
            foreach (var button in _scatterIconsWithButtons)
            {
                button.PostStateMachineEvent(_stateUp);
            }
        }

        /// <summary>
        /// Left empty; all setup is done in ScatterEntering.
        /// </summary>
        protected override void ScatterEntered(SpinResponseEx current, SpinResponseEx previous)
        {

        }

        /// <summary>
        /// This is async void, so the caller does not wait for the start animation. Buttons become
        /// touchable only after it ends.
        /// </summary>
        protected override async void ScatterEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            var currentSpin = GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse;
            // For example, a bet value of 2 on 25 lines gives a total bet of 50.
            _totalBet = currentSpin.Bet.BetValue * currentSpin.Bet.Lines;

            HidePopupScatterItems();
            MakePopupScatterItemsUntouchable();
            SetScatterButtonsPosition(currentSpin);
            ShowScatterPanel();
            if (_soundBg != null)
            {
                _soundBg.PostStateMachineEvent("on");
            }
            ShowPopupScatterItems();
            HideScatterIcons();

            await PlayStartAnimation();

            SetUpStateToButtons();
            MakePopupScatterItemsTouchable();
        }

        protected override async Task StartWinAnimation(SpinMiniGameWinResponse response, SceneObject button, int selectedIndex)
        {
            // The picked button shows its win as a multiple of the total bet. For example, 250 on
            // a total bet of 50 shows "x5".
            SetScoreText(button, response.PossibleWins[selectedIndex] / _totalBet);
            if (_soundWin != null)
            {
                _soundWin.PostStateMachineEvent("play");
            }
            await button.PostStateMachineEventAsync("win");
        }

        protected override async Task StartDimAnimantion(SpinMiniGameWinResponse response, int selectedIndex)
        {
            var tasks = new List<Task>();
            if (_scatterIconsWithButtons.Any())
            {
                for (var i = 0; i < _scatterIconsWithButtons.Count; i++)
                {
                    // The picked button is skipped because it already holds its "win" state and
                    // text. Every other button gets its own multiplier and dims in parallel.
                    if (i != selectedIndex)
                    {
                        SetScoreText(_scatterIconsWithButtons[i], response.PossibleWins[i] / _totalBet);
                        tasks.Add(_scatterIconsWithButtons[i].PostStateMachineEventAsync("dimmed"));
                    }
                }
            }
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// The same text goes into both the win and dimmed labels, so whichever state the button is
        /// in shows the value.
        /// </summary>
        protected override void SetScoreText(SceneObject obj, double score)
        {
            var winTexts = obj.FindAllById<TextSceneObject>("win_txt");
            foreach (var winText in winTexts)
            {
                winText.Text = string.Format("x{0}", score.ToCommaSeparatedStringWithFractional());
            }

            var dimmedTexts = obj.FindAllById<TextSceneObject>("dimmed_txt");
            foreach (var dimmedTxt in dimmedTexts)
            {
                dimmedTxt.Text = string.Format("x{0}", score.ToCommaSeparatedStringWithFractional());
            }
        }

        private async Task ShowScatterResult(double totalWin, string formulaText)
        {
            // Builds the win popup with the formula and the total, and waits for it to return a
            // result.
            var result = await this.CreateAndShowPopup<SharingPopupResult>(_overlayFactory, () => _uiFactory.CreateAndInitialize<RushForRichesScatterWinPopup>(ResourceManager).SetScatterPage().WithFormulaText(formulaText).WithTotalWinText(totalWin.ToCommaSeparatedStringWithFractional()));

            ShowScatterIcons();
            HideScatterPanel();
            Parent.DispatchDivingEvent(new WinAmountEvent(totalWin));
            // The bottom panel shows the scatter win plus the win amount already on the current
            // response.
            _defaultBottomPanelComponent.SetTotalWin(totalWin + StateMachine.MakeRequest.CurrentResponse.WinAmount);
            
            // Sharing and the end event are dispatched only if the popup's task completed.
            if (result.IsCompleted)
            {
                var game = _gameSession.Games.GetById(GameId);

                if (result.Result.Equals(SharingPopupResult.Share))
                {
                    // The cast to long drops any fractional part of the win.
                    Parent.DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long)totalWin, game.Name, game.GameId)));
                }

                Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(totalWin, StateMachine.MakeRequest.CurrentResponse.WinType));
            }
        }
    }
}
