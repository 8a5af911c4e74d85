/*
 * Keeps the client's real balance in line with spin and mini-game results. Each path takes the
 * balance reported by the server response, or derives one, and passes it with a win delta to
 * SetRealBalanceSilent, which drops the delta when it is insignificant. Mini-game ends arrive as
 * slot events, while spin and scatter results are pushed in by callers. ScatterWinSource supplies
 * the functions that pick a scatter win out of a response. A subclass changes the spin delta so
 * that free-spin winnings are counted only once the free spins are over.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using System;
using System.Linq;
using Core.Controllers.Infra.Events;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Slots.Components.Balance
{
    public class BalanceDeltaCalculatorComponent : SlotComponentBase
    {
        private readonly IBalance _balance;
        private readonly IUserInfoService _userInfoService;
        
        public BalanceDeltaCalculatorComponent (IBalance balance, IUserInfoService userInfoService)
        {
            _balance = balance;
            _userInfoService = userInfoService;
        }

        /// <summary>
        /// Only MiniGameCoreEnded events are acted on, and every event, that one included, still
        /// goes on to the base handler.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            var slotEvent = e as SlotStateBaseEvent;
            if (slotEvent != null && slotEvent.Id == SlotStateEventId.MiniGameCoreEnded)
            {
                // Stays 0 when the event carries no double payload, so the balance is still synced
                // from the response, just with no delta.
                var totalWin = 0d;
                DoubleEventData data;

                if (e.TryGetSimpleEventData(SlotStateEventId.MiniGameCoreEnded, out data))
                {
                    totalWin = data.Value;
                }

                CalculateBalanceAfterMiniGameCoreEnd(slotEvent.CurrentResponse, totalWin);
            }

            return base.HandleEvent(e);
        }

        private void CalculateBalanceAfterMiniGameCoreEnd(SpinResponseEx response, double totalWin)
        {
            if (response == null) return;

            // The mini-game win is added to the response balance here: a status balance of 1000
            // and a win of 50 set 1050 with a delta of 50.
            SetRealBalanceSilent(response.UserStatus.Balance + totalWin, totalWin);
        }

        public void CalculateBalance(SpinResponseEx response)
        {
            if (response == null) return;

            // Unlike the mini-game path, the response balance is used as it is and the delta only
            // describes the change; a win of 200 plus level-up reward coins of 500 gives a delta
            // of 700.
            var delta = Delta(response);

           if (_userInfoService.IsLevelUp(response))
                delta += response.LevelUpRewards.Coins;

            SetRealBalanceSilent(response.UserStatus.Balance, delta);
        }

        protected virtual double Delta(SpinResponseEx response)
        {
            return response.WinAmount;
        }

        public void CalculateScatterBalance(SpinMiniGameWinResponse response, Func<SpinMiniGameWinResponse, double> winAmountSource)
        {
            if (response == null) return;

            var delta = winAmountSource(response);
            // Without a user status the new balance is derived locally: a real balance of 100 and
            // a delta of 25 give 125.
            SetRealBalanceSilent(response.UserStatus != null ? response.UserStatus.Balance : _balance.RealBalance + delta, delta);
        }

        protected void SetRealBalanceSilent(double balance, double delta)
        {
            // When IsInsignificant reports the delta as insignificant at the 0.01 threshold, the
            // balance is set without a delta.
            if(delta.IsInsignificant(0.01))
                _balance.SetRealBalanceSilent(balance);
            else 
                _balance.SetRealBalanceSilent(balance, delta);
        }
    }

    public static class ScatterWinSource
    {
        public static double AllValues(SpinMiniGameWinResponse response)
        {
            if (response.PossibleWins == null) return 0;
            return response.PossibleWins.Sum();
        }

        public static Func<SpinMiniGameWinResponse, double> Selected(int selection)
        {
            return response => response.PossibleWins != null ? response.PossibleWins[selection] : 0;
        }

        public static Func<SpinMiniGameWinResponse, double> FreeSpins()
        {
            return null;
        }

        public static double First(SpinMiniGameWinResponse response)
        {
            if (response.PossibleWins == null) return 0;
            return response.PossibleWins[0];
        }

        public static double ProgressivePool(SpinMiniGameWinResponse response)
        {
            return response.ProgressivePrizePool;
        }

        public static Func<SpinMiniGameWinResponse, double> BetMultiplier(int selection, SpinResponseEx spinResponse)
        {
            // The win is the feature's bet multiplier times the bet value times the lines, all
            // taken from the spin response: 5 × 2 × 20 gives 200.
            return response => response.ScatterFeatures[selection].BetMultiplier * spinResponse.Bet.BetValue * spinResponse.Bet.Lines;
        }

        public static Func<SpinMiniGameWinResponse, double> ScatterFeaturePrize(int selection, SpinResponseEx spinResponse)
        {
            return response => response.ScatterFeatures[selection].Prizes != null &&
                               response.ScatterFeatures[selection].Prizes.Length > 0
                ? response.ScatterFeatures[selection].Prizes[0].Value
                : 0;
        }
    }

    public class CollectCoinsOnFreeSpinsEndBalanceDeltaCalculatorComponent : BalanceDeltaCalculatorComponent
    {
        public CollectCoinsOnFreeSpinsEndBalanceDeltaCalculatorComponent (IBalance balance, IUserInfoService userInfoService) : base(balance, userInfoService)
        {
        }

        protected override double Delta(SpinResponseEx response)
        {
            // During regular free spins, the free-spin total is reported once, on the response
            // where spins were awarded but none remain in FreeSpins. Every other free-spin
            // response gives no delta.
            if (GameEnvironment.SlotState.IsRegularFreespins)
            {
                if (response.TotalFreeSpins > 0 && response.FreeSpins.Count == 0)
                {
                    return response.FreeSpinsAmount;
                }

                return 0;
            }

            return base.Delta(response);
        }
    }
}
