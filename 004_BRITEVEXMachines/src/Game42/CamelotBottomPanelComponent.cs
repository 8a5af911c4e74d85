/*
 * Bottom panel that drives the Camelot total-win presenter from state-machine transitions. Leaving
 * InitGame loads the presenter from the MakeRequest response. Leaving BeginFreeSpins shows
 * FreeSpinsAmount as the total win. Leaving Scatter starts the free-spins display. Leaving
 * EndOfFreeSpins clears the shared bonus amount and ends that display. During regular free spins
 * each BonusGameEndedEvent is folded into a running total before the base handler sees it.
 * SetTotalWin is also called by the end-of-free-spins popup after its multiplier animation.
 */
using Evtero;
using Evtero.Scene;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Storage;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    using System.Runtime.CompilerServices;

    internal class CamelotBottomPanelComponent : DefaultBottomPanelComponent
    {
        private CamelotShowTotalWinInfoPresenter _totalWinInfoPresenter;

        public CamelotBottomPanelComponent(Evtero.Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature)
            : base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The cast only succeeds if _showTotalWinInfo is a CamelotShowTotalWinInfoPresenter,
            // which is what CreateShowTotalWinInfoPresenter below returns; any other type throws
            // InvalidCastException.
            _totalWinInfoPresenter = (CamelotShowTotalWinInfoPresenter)_showTotalWinInfo;

            StateMachine.InitGame.Exited += delegate { _totalWinInfoPresenter.InitFromResponse(StateMachine.MakeRequest.CurrentResponse); };
            StateMachine.BeginFreeSpins.ParamedExited += delegate (SpinResponseEx current, SpinResponseEx previous) { SetTotalWin(current.FreeSpinsAmount); };
            StateMachine.Scatter.ParamedExited += ScatterOnParamedExited;
            StateMachine.EndOfFreeSpins.Exited += OnEndOfFreeSpinsExited;
        }

        internal void OnEndOfFreeSpinsExited()
        {
            // Cleared here because CamelotEndFreeSpinPopupComponent adds this value to every popup
            // total, so a leftover amount would inflate the next round.
            CamelotUtils.BonusAmountOnLastFreeSpin = 0;
            _totalWinInfoPresenter.EndFreeSpins();
        }

        private void ScatterOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            _totalWinInfoPresenter.StartFreeSpins();
        }

        protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new CamelotShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
        }

        internal void SetTotalWin(double amount)
        {
            _showTotalWinInfo.SetTotalWin(amount);
        }

        protected override bool HandleEvent(IEvent e)
        {
            var bonusGameEndedEvent = e as BonusGameEndedEvent;
            // Other events, and bonus ends outside regular free spins, go to the base handler
            // unchanged.
            if (bonusGameEndedEvent == null || !CamelotUtils.IsRegularFreespins)
            {
                return base.HandleEvent(e);
            }

            // Accumulates the win and forwards the running total with the same WinType. Example:
            // Amount 100 and an event of 40 make Amount 140, and the base handler receives 140.
            _totalWinInfoPresenter.Amount += bonusGameEndedEvent.WinAmount;
            return base.HandleEvent(new BonusGameEndedEvent(_totalWinInfoPresenter.Amount, bonusGameEndedEvent.WinType));
        }
    }
}
