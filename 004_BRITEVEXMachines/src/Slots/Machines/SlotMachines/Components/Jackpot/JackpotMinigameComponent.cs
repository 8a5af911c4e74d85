/*
 * Starts a jackpot minigame request as soon as a spin response carries a jackpot token. The
 * minigame runs later, when HandleEvent(current, previous) is awaited or when a cash-link popup
 * event arrives. The pending request is kept in _createGameTask between these two steps and
 * cleared after it runs. Cash-link jackpots show a popup whose result is stored in
 * _cashLinkWinAnount and written into the event's JackpotWin. Other kinds are passed up as a
 * StartJackpotEvent and awaited.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API;
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Jackpot.API.Events;
using BRITEVEX.Jackpot.API.Model;
using BRITEVEX.Jackpot.API.Parameters;
using BRITEVEX.Jackpot.API.Proxy;
using BRITEVEX.Machines.Networking.Extensions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using XLog;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using Core.Events;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.Jackpot
{
    public class JackpotMinigameComponent : SlotComponentBase, IEventHandler
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly CreateJackpotMinigameProxy _createJackpotMinigameProxy;
        private readonly ShowCashLinkWinPopupProxy _showCashLinkWinPopupProxy;
        /// <summary>
        /// The result pairs the inner create-response task with the jackpot kind. The inner task is
        /// passed on unawaited to the popup parameters or the start event.
        /// </summary>
        private Task<Tuple<Task<JackpotCreateMinigameResponse>, JackpotKind>> _createGameTask;
        private double _cashLinkWinAnount;
        private bool _isCashLinkInProgress;
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(JackpotMinigameComponent));

        public JackpotMinigameComponent(MachinesEventAggregator machinesEventAggregator, CreateJackpotMinigameProxy createJackpotMinigameProxy, ShowCashLinkWinPopupProxy showCashLinkWinPopupProxy)
        {
            _machinesEventAggregator = machinesEventAggregator;
            _createJackpotMinigameProxy = createJackpotMinigameProxy;
            _showCashLinkWinPopupProxy = showCashLinkWinPopupProxy;
        }

        protected override void OnInitialize()
        {
            // The subscription is tied to DisposeToken rather than removed in OnDispose.
            _machinesEventAggregator.SpinResponse.SubscribeWithCancellation(MakeRequestOnParamedEntered, DisposeToken);
        }

        protected override void OnDispose()
        {
        }

        private void MakeRequestOnParamedEntered(SpinResponseEx response)
        {
            if (response == null)
            {
                return;
            }

            // A new token replaces any request that has not yet run. A response without a token
            // leaves the pending request in place.
            if (response.Features.Jackpot.TokenId != null)
            {
                _createGameTask = GetCreateMinigameTask(response.Features.Jackpot.TokenId, GameId);
            }
        }

        private Task<Tuple<Task<JackpotCreateMinigameResponse>, JackpotKind>> GetCreateMinigameTask(string tokenId, int gameId)
        {
            var createJackpotMinigameCommandParameters = new CreateJackpotMinigameCommandParameters(tokenId, gameId);
            return _createJackpotMinigameProxy.Execute("BRITEVEX.Jackpots", "CreateJackpotMinigame", createJackpotMinigameCommandParameters);
        }

        public async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            // This is null when no token has arrived since the last run, so the call completes at
            // once.
            if (_createGameTask != null)
            {
                var jackpotCreateMinigameResponse = await _createGameTask;
                if (jackpotCreateMinigameResponse != null)
                {
                    await RunMiniGame(jackpotCreateMinigameResponse);
                }
                _createGameTask = null;
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            JackpotWinData jwd;
            if (SimpleEventWithId.TryGetSimpleEventData(e, "ShowCashLinkPopupEvent", out jwd))
            {
                RunCashlinkJackpotFlow(jwd.Value);
                // The event stops here with false instead of reaching the base handler, and the
                // flow continues in the background.
                return false;
            }
            return base.HandleEvent(e);
        }

        /// <summary>
        /// This method is async void, so HandleEvent returns before the win amount is written.
        /// jackpotWin is filled in only after the minigame or popup finishes.
        /// </summary>
        protected async void RunCashlinkJackpotFlow(JackpotWin jackpotWin)
        {
            await HandleEvent(CurrentResponse, PreviousResponse);
            // Sends whatever the field holds: the last popup result, or 0 if no popup has
            // completed yet.
            GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("CashLinkRewardObtainedEvent", new DoubleEventData(_cashLinkWinAnount)));
            jackpotWin.WinAmount = _cashLinkWinAnount;
            jackpotWin.TotalWinAmount += _cashLinkWinAnount;
            jackpotWin.WaitAction.Skip = true;
        }

        private async Task RunMiniGame(Tuple<Task<JackpotCreateMinigameResponse>, JackpotKind> createMinigameData)
        {
            Log.Info("Run Jackpot minigame");
            if (createMinigameData.Item2 == JackpotKind.JackpotCashLink)
            {
                // Skips a second popup while one is still being awaited.
                if (!_isCashLinkInProgress)
                {
                    _isCashLinkInProgress = true;
                    var showCashLinkWinPopupCommandParameters = new ShowCashLinkWinPopupCommandParameters(createMinigameData.Item1);
                    var showCashLinkWinPopupTask = await _showCashLinkWinPopupProxy.Execute("BRITEVEX.Jackpots", "ShowCashLinkWinPopup", showCashLinkWinPopupCommandParameters);

                    // Only a finished inner task is read, so reading Result does not wait.
                    // Otherwise the earlier amount is kept.
                    if (showCashLinkWinPopupTask.IsCompleted)
                    {
                        _cashLinkWinAnount = showCashLinkWinPopupTask.Result;
                    }
                    _isCashLinkInProgress = false;
                }                
            }
            else
            {
                var startJackpotEvent = new StartJackpotEvent(createMinigameData.Item1);
                DispatchBubblingEvent(startJackpotEvent);
                await startJackpotEvent.Result;
            }
        }
    }
}
