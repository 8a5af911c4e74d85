/*
 * Switches the bottom panel to an average-bet display while one of a configured set of free-spin
 * modes runs, and switches it back when free spins end. The mode ids come from SetFreeSpinModeIds
 * or from the "freeSpinModeIds" entry read by InitData. OnStart hooks free-spin begin and recovery
 * to OnStartFreespins and free-spin end to OnEndFreespins, and OnStop removes the same three
 * handlers. A matching start puts the bet manager in the All features mode, selects the response's
 * bet and relabels the total-bet label; the end restores the Available mode and the total-bet
 * label.
 */
using System.Collections.Generic;
using System.Linq;
using EventBus;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.EventBusExtensions.Params.MachineBottomPanel;
using BRITEVEX.Machines.EventBus.SlotSyncPoints.Contract;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.TextResources;
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class FaceliftAverageBetDuringFsBottomPanelComponent : FaceliftBottomPanelComponent, IFeatureCore
    {
        /// <summary>
        /// Null until SetFreeSpinModeIds or InitData assigns it, and OnStartFreespins calls
        /// Contains on it, so it must be set before free spins begin.
        /// </summary>
        private int[] _freeSpinModeIds;
        public FaceliftAverageBetDuringFsBottomPanelComponent(Game game, BetManager betManager,
           UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider,
           MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet, IEventBusSubscriber eventBusSubscriber = null)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet, eventBusSubscriber)
        {
        }

        public void SetFreeSpinModeIds(int[] freeSpinModeIds)
        {
            _freeSpinModeIds = freeSpinModeIds;
        }

        protected override void OnStart()
        {
            this.StateMachine.BeginFreeSpins.ParamedEntering +=
                OnStartFreespins;
            // Recovery uses the same handler, so a session resumed in the middle of free spins
            // also gets the average-bet label and bet.
            this.StateMachine.FreeSpinRecovery.ParamedEntering +=
                OnStartFreespins;

            this.StateMachine.EndOfFreeSpins.ParamedEntered +=
                OnEndFreespins;

            base.OnStart();
        }

        protected override void OnStop()
        {
            this.StateMachine.BeginFreeSpins.ParamedEntering -=
                OnStartFreespins;
            this.StateMachine.FreeSpinRecovery.ParamedEntering -=
                OnStartFreespins;

            this.StateMachine.EndOfFreeSpins.ParamedEntered -=
                OnEndFreespins;

            base.OnStop();
        }

        private void OnEndFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            // There is no mode check here, so every free-spin end restores Available and the
            // total-bet label, including ends of modes that were never switched.
            BetManager.SetBetsFeaturesMode(BetsFeaturesMode.Available);
            this.BottomPanel.SetTextIntoTotalBetLabel(AppResources.Facelift_Slot_Bottom_Panel_Total_Bet);
        }

        private void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            // With ids {3, 5} and a response whose FreeSpinModeId is 4, the handler returns and
            // the bet mode, bet and label stay as they were.
            if (!_freeSpinModeIds.Contains(current.FreeSpinModeId))
            {
                return;
            }

            BetManager.SetBetsFeaturesMode(BetsFeaturesMode.All);
            BetManager.SetBet(current.Bet.BetId);
            this.BottomPanel.SetTextIntoTotalBetLabel(AppResources.Facelift_Slot_Bottom_Panel_Average_Bet);
        }

        public override void InitData(Dictionary<string, object> data)
        {
            // The base returns early for dictionaries with one or fewer entries, but this check
            // only rejects null, so a dictionary holding only "freeSpinModeIds" still sets the
            // ids.
            base.InitData(data);
            if (data == null)
            {
                return;
            }

            if (data.ContainsKey("freeSpinModeIds"))
            {
                // When the key is present it replaces any array set earlier through
                // SetFreeSpinModeIds; when it is absent the earlier array is kept.
                _freeSpinModeIds = BRITEVEX.Machines.SlotEngine.SlotEngineExt.GetIntArr(data["freeSpinModeIds"]);
            }
        }
    }
}
