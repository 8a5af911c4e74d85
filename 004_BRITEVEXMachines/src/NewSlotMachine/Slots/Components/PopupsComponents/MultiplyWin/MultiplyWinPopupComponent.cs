/*
 * Runs the multiply-win popup flow and returns control to the slot afterwards. It starts in one of
 * two ways: a Double event sends a start request and subtracts its amount from the session
 * balance, or entering InitGame with a restored pending multiply-win reopens it. Either path
 * disables the bottom panel and cheat area, shows the popup, reports any completed result as a
 * WinAmountEvent and re-enables both areas. It then resumes the state machine.
 */
using System;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Domain.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Requests.Request.MultiplyWin;
using BRITEVEX.Machines.Slots.Components.SpinAreaComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Infra.Streaming;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class MultiplyWinPopupComponent : SlotComponentBase
    {
        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly Shared.Common.Views.Overlays.IOverlayFactory _overlayFactory;
        private readonly Shared.Common.Model.GameSession _gameSession;
        private readonly MultiplyWinRequestorComponent _requestorComponent;

        public MultiplyWinPopupComponent(Shared.Common.Views.Overlays.IOverlayFactory overlayFactory,
            MachinesUIFactory machinesUiFactory, MachinesEventAggregator machinesEventAggregator,
            Shared.Common.Model.GameSession gameSession, MultiplyWinRequestorComponent requestorComponent)
        {
            _overlayFactory = overlayFactory;
            _machinesUiFactory = machinesUiFactory;
            _machinesEventAggregator = machinesEventAggregator;
            _gameSession = gameSession;
            _requestorComponent = requestorComponent;
        }


        protected override void OnInitialize()
        {
            // The handler gets this component as o instead of capturing it, and each Double event
            // starts a new start request.
            _machinesEventAggregator.Double.WeakSubscribe(this, (o, e) => o.StartMultiplyWin());
        }

        protected override void OnStart()
        {
            // Subscribed on start and removed on stop with the same handler, so a stopped
            // component no longer reacts to InitGame.
            StateMachine.InitGame.ParamedEntered += InitGameParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.InitGame.ParamedEntered -= InitGameParamedEntered;
        }

        private void InitGameParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            var response = current as StartGameResponseEx;

            // Only a StartGameResponseEx with a pending MultiplyWin reopens the popup. A bonus
            // round or any remaining free spins take precedence and skip it.
            if (response == null || response.MultiplyWin == null || response.IsBonus ||
                response.FreeSpins.Count > 0)
            {
                return;
            }

            MultiplyWinGame(response.MultiplyWin);
        }

        private async void StartMultiplyWin()
        {
            // Both areas are disabled before the request is awaited, so the user cannot act while
            // it is in flight. A null response re-enables them here, otherwise MultiplyWinGame
            // re-enables them once the popup ends.
            _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
            var response = await _requestorComponent.DoStartRequest();

            if (response != null)
            {
                // response.Balance is the amount that becomes the popup's bank, so it leaves the
                // session balance while the game runs. For example, a bank of 50 lowers a balance
                // of 500 to 450.
                _gameSession.Balance -= response.Balance;
                MultiplyWinGame(response);
            }
            else
            {
                _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
            }
        }

        private async void MultiplyWinGame(MultiplyWinResponse response)
        {
            SetViewContext(GameViewContext);
            var result = await this.CreateAndShowPopup<double>(_overlayFactory,
                () => CreatePopupInternal(_machinesUiFactory, response), null, null);

            // Only a popup closed with a value reports it. A collected bank of 200 dispatches
            // WinAmountEvent(200), while a loss closes with 0 and dispatches 0. A cancelled popup
            // skips the event but still re-enables the areas and resumes the state machine.
            if (result.IsCompleted)
            {
                Parent.DispatchDivingEvent(new WinAmountEvent(result.Result));
            }

            _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
            StateMachine.Resume();
        }

        private MultiplyWinPopup CreatePopupInternal(MachinesUIFactory machinesUiFactory,
            MultiplyWinResponse response)
        {
            var popup = CreatePopup(machinesUiFactory);
            ConfigurePopup(popup, response);
            return popup;
        }


        protected virtual MultiplyWinPopup CreatePopup(MachinesUIFactory machinesUiFactory)
        {
            return machinesUiFactory.CreateAndInitialize<MultiplyWinPopup>(ResourceManager);
        }

        protected virtual void ConfigurePopup(MultiplyWinPopup popup, MultiplyWinResponse response)
        {
            popup.SetInitialResponse(response);
            popup.SetBank(response.Balance);
            // Only the first entry of Multipliers is used, and the list must hold at least one.
            popup.SetMultiplier(response.Multipliers[0]);
        }
    }
}
