/*
 * Bottom panel component for cash slots that drives its spin/stop, max-bet, autospin and total-win
 * presenters from game events and slot-state notifications. After the base registers its blocks,
 * it fetches the cash-slot presenters from the presenter factory, which must implement
 * ICashSlotFaceliftBottomPanelPresenterInterface. HandleEvent adds blast-icon and respin-finish
 * jackpot amounts to the total win and stops those events there. It zeroes the total win on a
 * respin total update and forwards feature DTOs to the total-win presenter. OnStart subscribes to
 * free-spin, free-spin recovery and respin start and stop notifications, and OnStop removes the
 * same handlers. While a respin runs, max bet is disabled; after it ends, max bet is re-enabled
 * and, during autospins, the spin buttons are restored.
 */
using Core.Controllers.Infra.Events;
using EventBus;
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot;
using BRITEVEX.Machines.Utils;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{
    internal class CashSlotFaceliftBottomPanelComponent : FaceLiftWithFeatureEventBottomPanelComponent
    {
        /// <summary>
        /// Presenter references set in RegisterBlocks; they are null until then.
        /// </summary>
        private CashSlotSpinStopPresenter _cashSlotSpinStopPresenter;
        private CashSlotMaxBetPresenter _cashSlotMaxBetPresenter;
        private AutoSpinPresenter _easternCashAutoSpinPresenter;
        private ICashSlotFaceliftBottomPanelPresenterInterface _presenterFactory;

        public CashSlotFaceliftBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet, IEventBusSubscriber eventBusSubscriber = null) : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet, eventBusSubscriber)
        {
        }

        protected override void RegisterBlocks()
        {
            base.RegisterBlocks();
            // The Get methods return whatever the factory stored when its matching Create method
            // ran, and null before that, so these reads come after base.RegisterBlocks.
            _presenterFactory = (ICashSlotFaceliftBottomPanelPresenterInterface) PresenterFactory;
            _easternCashAutoSpinPresenter = _presenterFactory.GetAutoSpinPresenter();
            _cashSlotSpinStopPresenter = _presenterFactory.GetSpinStopPresenter();
            _cashSlotMaxBetPresenter = _presenterFactory.GetMaxBetPresenter();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Blast-icon wins are added to the running total and the method returns false without
            // passing the event to the base.
            var blastEvent = e as BlastIconWinAmountEvent;
            if (blastEvent != null)
            {
                ShowTotalWinInfo.AddTotalWin(blastEvent.WinAmount);
                return false;
            }

            // This case does not return, so the event still goes through the checks below and
            // reaches the base.
            if (SimpleEventWithId.IsSimpleEvent(e, "EnableMaxBetSpin"))
            {
                EnableMaxBetSpinStop();
            }

            JackpotWinData jackpotWinData;
            // When the respin feature finishes, the jackpot total win is added to the displayed
            // amount, and the event is consumed like the blast event.
            if (SimpleEventWithId.TryGetSimpleEventData(e, "RespinFeatureFinish", out jackpotWinData))
            {
                ShowTotalWinInfo.AddTotalWin(jackpotWinData.Value.TotalWinAmount);
                return false;
            }

            // The displayed total is reset to 0 and the event still reaches the base.
            if (SimpleEventWithId.IsSimpleEvent(e, "RespinUpdateTotalWin"))
            {
                ShowTotalWinInfo.SetTotalWin(0);
            }

            // The total-win presenter is cast to ReelsJackpotAccumulativeTotalWinInfoPresenter;
            // CashSlotFaceliftBottomPanelPresenterFactory creates CashSlotTotalWinInfoPresenter,
            // which derives from it.
            var featureEvent = e as FeatureBuilderEvent;
            if (featureEvent != null)
            {
                ((ReelsJackpotAccumulativeTotalWinInfoPresenter)ShowTotalWinInfo).SetFeaturesEventDto(featureEvent.FeaturesEventDto);
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// The base starts first, and then the handlers are attached.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryOnParamedEntered;
            
            GameEnvironment.SlotState.StartGeneralRespin += OnStartRespin;
            GameEnvironment.SlotState.StopGeneralRespin += OnStopRespin;
        }

        /// <summary>
        /// Detaches exactly the four handlers attached in OnStart, before the base stops.
        /// </summary>
        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryOnParamedEntered;
            
            GameEnvironment.SlotState.StartGeneralRespin -= OnStartRespin;
            GameEnvironment.SlotState.StopGeneralRespin -= OnStopRespin;
            base.OnStop();
        }

        /// <summary>
        /// Both presenters keep this DTO and consult it in their OnEndSpins to decide whether to
        /// stay disabled.
        /// </summary>
        protected override void SetFeaturesInfos(FeaturesEventDto featuresEventDto)
        {
            _cashSlotSpinStopPresenter.SetFeaturesEventDto(featuresEventDto);
            _cashSlotMaxBetPresenter.SetFeaturesEventDto(featuresEventDto);
        }

        /// <summary>
        /// Handles the "EnableMaxBetSpin" event by turning the spin button and the max-bet button
        /// back on.
        /// </summary>
        private void EnableMaxBetSpinStop()
        {
            _cashSlotSpinStopPresenter.EnableSpin();
            _cashSlotMaxBetPresenter.Item.Enable();
        }

        /// <summary>
        /// When a respin that leads into free spins starts, the total shows the free-spin
        /// accumulated win instead of the current amount.
        /// </summary>
        protected virtual void OnStartRespin(SpinResponseEx response)
        {
            _cashSlotMaxBetPresenter.Item.Disable();
            if (response.Spin.NextSpinWillBeFreeSpin)
            {
                ShowTotalWinInfo.SetTotalWin(response.AllWins.FreeSpinAccumulatedWinAmount);
            }
        }

        /// <summary>
        /// During autospins, all blocks are disabled first and then the autospin and spin/stop
        /// items are restored, so only those two come back.
        /// </summary>
        private void OnStopRespin(SpinResponseEx response)
        {
            _cashSlotMaxBetPresenter.Item.Enable();
            
            if (GameEnvironment.SlotState.IsAutospins)
            {
                DisableBlocks();
                _easternCashAutoSpinPresenter.Item.Restore();
                _cashSlotSpinStopPresenter.Item.Restore();
            }
        }

        /// <summary>
        /// Shows the accumulated free-spin win when free spins start.
        /// </summary>
        protected virtual void OnStartFreeSpins(SpinResponseEx response)
        {
            ShowTotalWinInfo.SetTotalWin(response.AllWins.FreeSpinAccumulatedWinAmount);
        }

        private void FreeSpinRecoveryOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // On free-spin recovery, the total is rebuilt from the current response, including its
            // initial amount.
            ShowTotalWinInfo.SetRecoveryTotalWin(FreeSpinWinAmountCalculator.CalculateWithInitialAmount(current), false);
        }
    }
}
