/*
 * Runs a mini game that needs no real pick: on start it sends one request with item id 0, shows
 * the final popup with the win, optionally shares it, and then finishes the game.
 * ProccessFakeClickMiniGame drives these steps in order and checks the dispose and stop tokens
 * between awaits. If the server returns no response, it sends the player back to the lobby and
 * stops there.
 */
using System;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Balance;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.Utils;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Sharing.API.Command;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame
{
    public abstract class FakeClickMiniGameComponent : PickerMiniGameComponentBase
    {
        protected abstract Task<OperationResult<SharingPopupResult>> ShowFinalPopup(double winAmount);

        protected FakeClickMiniGameComponent(Evtero.Game game, ScatterMinigameRequestorComponent scatterMinigameRequestor, IOverlayFactory overlayFactory)
            : base(game, scatterMinigameRequestor, overlayFactory)
        {
        }

        protected override void OnStartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons)
        {
            ProccessFakeClickMiniGame();
        }

        /// <summary>
        /// Runs as async void from OnStartMiniGame, so the start returns before any request
        /// completes. A null response from ProccessFakeClick ends the flow without finishing the
        /// game.
        /// </summary>
        protected virtual async void ProccessFakeClickMiniGame()
        {
            var response = await ProccessFakeClick();

            if (response != null)
            {
                // Applies the same win extractor that was passed with the request, so the shown
                // amount matches the requested scatter win source.
                var winAmount = GetScatterWinSource()(response);
                if (DisposeToken.IsCancellationRequested)
                {
                    return;
                }

                var result = await ShowFinalPopupCore(winAmount);
                if (DisposeToken.IsCancellationRequested)
                {
                    return;
                }

                // Cancellation is checked here with StopToken, whereas the earlier steps check
                // DisposeToken.
                await ProccessSharing(winAmount, result, CurrentResponse.ShareTokens);

                if (StopToken.IsCancellationRequested)
                {
                    return;
                }

                ProccessFinishMiniGame(winAmount, StateMachine.MakeRequest.CurrentResponse.WinType, response);
            }
        }

        protected virtual void ProccessFinishMiniGame(double winAmount, WinType winType, SpinMiniGameWinResponse response)
        {
            DoFinishMiniGame();

            // The event carries the spin's total win. For example, a spin win of 50 and a mini
            // game win of 20 give 70.
            var commands = new DispatchEventCommand(
                GameEnvironment.SlotEventDispatcher,
                new ScatterMinigameEndedEvent(0,
                    StateMachine.MakeRequest.CurrentResponse.WinAmount + winAmount, winType));
            commands.Execute();
        }

        protected virtual async Task<SpinMiniGameWinResponse> ProccessFakeClick(int itemId = 0)
        {
            var response = await SendRequest(itemId, GetScatterWinSource());

            // A null response means the request gave no usable result, so the game is abandoned
            // and the player is sent to the lobby.
            if (response == null)
            {
                var backToLobbyCommand = new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.Lobby);
                backToLobbyCommand.Execute();
                return null;
            }

            return response;
        }

        protected virtual Func<SpinMiniGameWinResponse, double> GetScatterWinSource()
        {
            return ScatterWinSource.AllValues;
        }

        protected Task<OperationResult<SharingPopupResult>> ShowFinalPopupCore(double winAmount)
        {
            // Sets the view context before the subclass popup is shown.
            SetViewContext(GameViewContext);
            return ShowFinalPopup(winAmount);
        }

        protected Task ShareWinAmount(double winAmount, ShareTokenProvider shareTokens)
        {
            var sharing = new MiniBonusGameSharing(winAmount, shareTokens.GetShareTokenForEvent(MiniBonusGameSharing.Event));
            // The returned task completes only when whoever handles the dispatched SlotShareEvent
            // sets the completion source.
            var shareResultTcs = new TaskCompletionSource<ShareResult>();
            var shareAsyncEvent = new SlotShareEvent(shareResultTcs, sharing, RegistrationReminderTriggers.MiniGame);
            GameEnvironment.SlotEventDispatcher.Dispatch(shareAsyncEvent);

            return shareResultTcs.Task;
        }

        protected virtual void SetWinAmount(double winAmount)
        {
            // The shown win adds the scatter response's win to the mini game win. The balance
            // event gets the mini game win alone.
            Parent.DispatchDivingEvent(new ManualWinAmountEvent(StateMachine.Scatter.CurrentResponse.WinAmount + winAmount));
            Parent.DispatchDivingEvent(new ManualBalanceEvent(winAmount));
        }

        protected async Task ProccessSharing(double winAmount, OperationResult<SharingPopupResult> result, ShareTokenProvider shareTokens)
        {
            // If the popup did not complete, no win amount or balance update is dispatched, but
            // the caller still finishes the mini game.
            if (result.IsCompleted)
            {
                if (result.Result == SharingPopupResult.WantToShare)
                {
                    await ShareWinAmount(winAmount, shareTokens);

                    // If sharing ended with a stop, the win amount is not set.
                    if (StopToken.IsCancellationRequested)
                    {
                        return;
                    }
                }
                SetWinAmount(winAmount);
            }
        }
    }
}
