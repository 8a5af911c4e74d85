/*
 * Drives Soaring Spins bonus respins from state machine events. Entering MakeRequest with a respin
 * response enables the bottom panel, and leaving Stop with one disables it again. Entering the
 * regular, free, gift or idle spin states with a respin response starts another spin. First, the
 * kept reels from GetExcludedReels get anticipator animations. Then a DoSpinEvent is dispatched
 * down from the parent.
 */
#region using

using System.Linq;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsBonusRespinComponent : SlotComponentBase
    {
        #region Private Fields

        private readonly MachinesEventAggregator _machinesEventAggregator;

        #endregion

        #region Constructors

        public SoaringSpinsBonusRespinComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        #endregion

        #region Protected methods

        #region Overrides of SlotComponentBase

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The panel enable and disable handlers bracket each respin request, from entering
            // MakeRequest to leaving Stop, and act only when the current response is a respin.
            StateMachine.MakeRequest.ParamedEntering += EnablePanel;
            StateMachine.Stop.ParamedExited += DisablePanel;

            // Idle is also hooked, so a respin response triggers the next spin automatically
            // instead of waiting in idle for player input.
            StateMachine.RegularSpin.ParamedEntered += CheckBonusRespin;
            StateMachine.FreeSpin.ParamedEntered += CheckBonusRespin;
            StateMachine.GiftSpin.ParamedEntered += CheckBonusRespin;
            StateMachine.Idle.ParamedEntered += CheckBonusRespin;
        }

        #endregion

        #endregion

        #region Private methods

        private void EnablePanel(SpinResponseEx current, SpinResponseEx previous)
        {
            if (RespinUtils.IsRespin(current))
            {
                _machinesEventAggregator.EnableBottomPanel.OnNext(Evtero.Unit.Nothing);
            }
        }

        private void DisablePanel(SpinResponseEx current, SpinResponseEx previous)
        {
            if (RespinUtils.IsRespin(current))
            {
                _machinesEventAggregator.DisableBottomPanel.OnNext(Evtero.Unit.Nothing);
            }
        }

        private void CheckBonusRespin(SpinResponseEx current, SpinResponseEx previous)
        {
            if (RespinUtils.IsRespin(current))
            {
                DoSpin(current);
            }
        }

        /// <summary>
        /// Anticipators are started before the spin event is dispatched, so they already show on
        /// the kept reels when the reels begin to move.
        /// </summary>
        private void DoSpin(SpinResponseEx current)
        {
            StartAnticipators(current);
            // Do spin
            Parent.DispatchDivingEvent(new DoSpinEvent(true));
        }

        private void StartAnticipators(SpinResponseEx current)
        {
            //Cheking before create array
            var anticipatedReelsArray = SoaringSpinsUtils.GetExcludedReels(current, Params.SlotColumns).ToArray();
            // With no kept reels there is nothing to anticipate, and the anticipation config is
            // not consulted.
            if (anticipatedReelsArray.Length == 0)
            {
                return;
            }

            var anticipationConfig = GameEnvironment.GameConfig.AnticipationConfig;
            // The animation number is the position of icon id 0 within AnticipationIcons; when 0
            // is not listed, IndexOf returns -1 and no anticipators start.
            var index = System.Array.IndexOf(anticipationConfig.AnticipationIcons, 0);
            if (index <= -1)
            {
                return;
            }
            foreach (var reelNum in anticipatedReelsArray)
            {
                // The -1 values are passed for the two middle parameters, the icon position and
                // icon index; one activator start is made per distinct kept reel.
                GameEnvironment.AnticipatorActivator.Start(new ReelActivatorParameters(reelNum, -1, -1, index));
            }
        }

        #endregion
    }
}
