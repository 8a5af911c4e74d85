/*
 * Keeps the bottom panel's total-win display in step with free spins and respins. It seeds the
 * display with initial win amounts taken from the latest spin response or, before any spin, from
 * the game start response. The constructor subscribes to the reel state provider's free spin and
 * respin start events, and OnDispose unsubscribes them. At the end of each spin the amount depends
 * on slot state: Regular defers to the base presenter, RegularRespin uses the respin calculator,
 * and every other state uses the free spin calculator. An optional condition can block those
 * end-of-spin updates.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Utils;
using System;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class ShowTotalWinInfoWithInitialPresenter : ShowTotalWinInfoPresenter
    {
        private readonly SlotStateProvider _slotStateProvider;

        private readonly StartGameResponseEx _startGameResponse;
        private readonly Func<bool> _conditionForUpdate;
        private readonly string _totalWinRespinAs;

        public ShowTotalWinInfoWithInitialPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, Evtero.IFramePulse framePulse, BetManager betManager, SlotStateProvider slotStateProvider, StartGameResponseEx startGameResponse, Func<bool> condition = null, string totalWinRespinAs = null)
            : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
            _slotStateProvider = slotStateProvider;
            _startGameResponse = startGameResponse;
            _conditionForUpdate = condition;
            _totalWinRespinAs = totalWinRespinAs;
            ReelStateProvider.StartFreeSpins += OnStartFreespins;
            ReelStateProvider.StartReSpins += OnStartReSpins;
        }

        /// <summary>
        /// When _totalWinRespinAs is exactly "freeSpin", a respin start is shown the same way as a
        /// free spin start. Otherwise the initial respin win is read from SpinResponse, or from the
        /// start response while no spin response exists yet.
        /// </summary>
        private void OnStartReSpins()
        {
            if (_totalWinRespinAs == "freeSpin")
            {
                OnStartFreespins();
            }
            else
            {
                if (SpinResponse == null)
                {
                    SetTotalWin(_startGameResponse.InitialReSpinWinAmount);
                }
                else
                {
                    SetTotalWin(SpinResponse.InitialReSpinWinAmount);
                }
            }
        }

        /// <summary>
        /// The total win is cleared only for requests made in Regular state, so amounts built up
        /// during free spins or respins stay on screen between spins.
        /// </summary>
        protected override void OnSpinRequest()
        {
            if (_slotStateProvider.State == SlotState.Regular)
                SetTotalWin(0);
        }

        /// <summary>
        /// This override is empty, so the end of free spins leaves the last shown total in place.
        /// </summary>
        protected override void OnEndFreespins()
        {
        }

        protected override void OnDispose()
        {
            ReelStateProvider.StartFreeSpins -= OnStartFreespins;
            ReelStateProvider.StartReSpins -= OnStartReSpins;
        }

        protected void OnStartFreespins()
        {
            if (SpinResponse == null)
            {
                UpdateFsWinAmount(_startGameResponse);
            }
            else
            {
                UpdateFsWinAmount(SpinResponse);
            }
        }

        protected override void OnEndSpins()
        {
            // A null condition means the update always runs; a condition that returns false skips
            // all of the end-of-spin handling, including the base update.
            if (_conditionForUpdate != null && _conditionForUpdate() == false)
            {
                return;
            }

            if (_slotStateProvider.State == SlotState.Regular)
            {
                base.OnEndSpins();
            }
            else if (_slotStateProvider.State == SlotState.RegularRespin)
            {
                UpdateReSpinWinAmount(SpinResponse);
            }
            else
            {
                UpdateFsWinAmount(SpinResponse);
            }
           
        }

      

        private void UpdateFsWinAmount(SpinResponseEx response)
        {
            var winAmount = FreeSpinWinAmountCalculator.CalculateWithInitialAmount(response);

            SetTotalWin(winAmount);
        }

        private void UpdateReSpinWinAmount(SpinResponseEx response)
        {
            var winAmount = ReSpinWinAmountCalculator.CalculateWithInitialAmount(response);

            SetTotalWin(winAmount);
        }

       
    }
}
