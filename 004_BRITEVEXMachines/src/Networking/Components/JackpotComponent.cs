/*
 * Computes slot jackpot prize amounts from spin responses, either as the amount just won or as the
 * amount accumulated so far. The public getters pick the current or previous response, falling
 * back to the current one when there is no previous response, and pass a won-or-accumulative flag
 * to CalculateJackpotPrize. That method looks up the jackpot's type in the response and dispatches
 * to a factory registered in OnInitialize. The factories combine a progressive pool with the total
 * bet, the current bet or an average total bet. Until OnInitialize runs the table is empty, so
 * every lookup falls through to a zero prize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Networking.ExtensionModels;


using XLog;



namespace BRITEVEX.Machines.Networking.Components
{
    public class JackpotComponent : SlotComponentBase, IJackpot
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("JackpotComponent");
        private readonly ICompositeTotalBet _totalBetComponent;
        private readonly BetManager _betManager;

        /// <summary>
        /// Keyed by jackpot type. Each factory receives the jackpot id, the response to read and
        /// whether the won amount or the accumulated amount is wanted.
        /// </summary>
        private readonly IDictionary<JackpotType, Func<int, SpinResponseEx, bool, JackpotPrize>>
           _jackpotPrizeFactoryMethods;

        public JackpotComponent(ICompositeTotalBet totalBetComponent, BetManager betManager)
        {
            _totalBetComponent = totalBetComponent;
            _betManager = betManager;
            _jackpotPrizeFactoryMethods = new Dictionary<JackpotType, Func<int, SpinResponseEx, bool, JackpotPrize>>();
        }
        
        public JackpotPrize GetCurrentWonJackpotPrize(int jackpotId)
        {
            return CalculateJackpotPrize(jackpotId, CurrentResponse, true);
        }

        public JackpotPrize GetCurrentAccumulativeJackpotPrize(int jackpotId)
        {
            return CalculateJackpotPrize(jackpotId, CurrentResponse, false);
        }

        public JackpotPrize GetPreviousWonJackpotPrize(int jackpotId)
        {
            // Falls back to the current response on the first spin, so the previous and current
            // getters agree until a previous response exists.
            return CalculateJackpotPrize(jackpotId, PreviousResponse ?? CurrentResponse, true);
        }

        public JackpotPrize GetPreviousAccumulativeJackpotPrize(int jackpotId)
        {
            return CalculateJackpotPrize(jackpotId, PreviousResponse ?? CurrentResponse, false);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Dictionary.Add throws on a duplicate key, so this registration must run only once
            // per component.
            _jackpotPrizeFactoryMethods.Add(JackpotType.OnlyJackpot, CreateOnlyJackpot);
            _jackpotPrizeFactoryMethods.Add(JackpotType.JackpotWithTotalBet, CreateJackpotWithTotalBet);
            _jackpotPrizeFactoryMethods.Add(JackpotType.JackpotWithAverageTotalBet, CreateJackpotWithAverageTotalBet);
            _jackpotPrizeFactoryMethods.Add(JackpotType.JackpotWithBetAndFreeSpins, CreateJackpotWithBetAndFreeSpins);
            _jackpotPrizeFactoryMethods.Add(JackpotType.JackpotMultiplier, CreateJackpotMultiplier);
            _jackpotPrizeFactoryMethods.Add(JackpotType.WinLineJackpotMultiplier, CreateWinLineJackpotMultiplier);
        }

        private JackpotPrize CalculateJackpotPrize(int jackpotId, SpinResponseEx spinResponse,
            bool isWonJackpot)
        {
            SpinResponseEx processingSpinResponse = spinResponse ?? CurrentResponse;
            JackpotTypeInfo jackpotTypeInfo = processingSpinResponse.Jackpot.GetJackpotType(jackpotId);

            // An unregistered type logs an error and yields a zero OnlyJackpot prize rather than
            // throwing, so callers always get a prize object.
            if (_jackpotPrizeFactoryMethods.ContainsKey(jackpotTypeInfo.Type))
            {
                return _jackpotPrizeFactoryMethods[jackpotTypeInfo.Type].Invoke(jackpotId, processingSpinResponse,
                    isWonJackpot);
            }

            Log.Error(SYDENOR.Common.Logging.LogCategory.Machine, string.Format("There is no factory method for jackpot type '{0}' with jackpotId '{1}'", jackpotTypeInfo.Type, jackpotId));
            return new JackpotPrize(0, JackpotType.OnlyJackpot);
        }

        private JackpotPrize CreateOnlyJackpot(int jackpotId, SpinResponseEx spinResponse, bool isWonJackpot)
        {
            return new JackpotPrize(GetProgressPrizePool(jackpotId, spinResponse, isWonJackpot),
                JackpotType.OnlyJackpot);
        }

        private JackpotPrize CreateJackpotWithTotalBet(int jackpotId, SpinResponseEx spinResponse, bool isWonJackpot)
        {
            double progressivePrizePool = GetProgressPrizePool(jackpotId, spinResponse, isWonJackpot);
            double multiplier = spinResponse.Jackpot.GetJackpotMultiplier(jackpotId);
            // Reads the component's current total bet even when a previous response was passed.
            // Example: pool 500, total bet 10, multiplier 3 gives 500 + 30 = 530.
            return new JackpotPrize(progressivePrizePool + _totalBetComponent.CurrentTotalBet*multiplier,
                JackpotType.JackpotWithTotalBet);
        }

        private JackpotPrize CreateJackpotWithAverageTotalBet(int jackpotId, SpinResponseEx spinResponse,
            bool isWonJackpot)
        {
            double progressivePrizePool = GetProgressPrizePool(jackpotId, spinResponse, isWonJackpot);
            // The id of the average-total-bet feature comes from the start-game config triggers
            // for this jackpot. The code expects at least one AverageTotalBet trigger that has a
            // first value.
            int averageTotalBetId =
                     Convert.ToInt32(
                         StartGameResponse.ConfigTriggers.ByTrigger("JACKPOT", jackpotId)
                             .ToArray()
                             .ByWinType(FeaturesType.AverageTotalBet)
                             .First()
                             .Values[0]
                         );
                 
            double jackpotMultiplier = spinResponse.Jackpot.GetJackpotMultiplier(jackpotId);
            double averageTotalBet = GetAverageTotalBet(averageTotalBetId, spinResponse, isWonJackpot);
            // Example: pool 1000, average bet 11, multiplier 2 gives 1000 + 22 = 1022.
            return new JackpotPrize(progressivePrizePool + averageTotalBet*jackpotMultiplier,
                JackpotType.JackpotWithAverageTotalBet);
        }

        private JackpotPrize CreateJackpotWithBetAndFreeSpins(int jackpotId, SpinResponseEx spinResponse,
            bool isWonJackpot)
        {
            double multiplier = spinResponse.Jackpot.GetJackpotMultiplier(jackpotId);
            // No progressive pool is used here. Example: bet 2, multiplier 5 and 10 free spins
            // remaining give 100. With zero free spins remaining the prize is 0.
            return new JackpotPrize(_betManager.CurrentBet.Value*multiplier*spinResponse.FreeSpins.Count,
                JackpotType.JackpotWithBetAndFreeSpins);
        }

        private JackpotPrize CreateJackpotMultiplier(int jackpotId, SpinResponseEx spinResponse, bool isWonJackpot)
        {
            double multiplier = spinResponse.Jackpot.GetJackpotMultiplier(jackpotId);
            // Uses neither the progressive pool nor isWonJackpot, so the won and accumulative
            // variants return the same amount.
            return new JackpotPrize(_totalBetComponent.CurrentTotalBet*multiplier,
                JackpotType.JackpotMultiplier);
        }

        private JackpotPrize CreateWinLineJackpotMultiplier(int jackpotId, SpinResponseEx spinResponse,
            bool isWonJackpot)
        {
            throw new NotImplementedException("Not implemented for calculator JackpotType.WinLineJackpotMultiplier");
        }

        private double GetAverageTotalBet(int averageTotalBetId, SpinResponseEx spinResponse, bool isWonJackpot)
        {
            // Sums the stored bets and the spin count for this average-total-bet feature from the
            // response.
            double totalBetAmount = spinResponse.AllWins.GetTotalBetAmount(averageTotalBetId);
            int totalSpinAmount = spinResponse.Spin.GetTotalBetSpinAmount(averageTotalBetId);

            // An accumulative preview counts the bet about to be placed as one more spin. Example:
            // 90 over 9 spins with a current bet of 20 gives (90 + 20) / 10 = 11, while the won
            // case gives 90 / 9 = 10.
            if (!isWonJackpot)
            {
                totalBetAmount += _totalBetComponent.CurrentTotalBet;
                ++totalSpinAmount;
            }

            // Double division: a zero spin count in the won case yields infinity or NaN instead of
            // throwing.
            return totalBetAmount/totalSpinAmount;
        }

        private double GetAllWonJackpotPrizePool(int jackpotId, int progressiveId, SpinResponseEx spinResponse)
        {
            // The won amount is what the pool reset features triggered by this jackpot on its
            // progressive removed from the pool. Example: one reset from 1200 to 100 gives 1100.
            return
                spinResponse.FeaturesTrigger.ByTrigger("JACKPOT", jackpotId)
                    .ByTarget("PROGRESSIVE_FEATURE", progressiveId)
                    .GetValues<NrePrizePoolReset>(FeaturesType.JackpotPrizeReset)
                    .Sum(d => d.from - d.to);
        }

        private double GetProgressPrizePool(int jackpotId, SpinResponseEx spinResponse, bool isWonJackpot)
        {
            int progressiveId = spinResponse.Jackpot.GetProgressiveByJackpot(jackpotId);
            // A won prize is measured by the pool drop recorded in this response, and an
            // accumulative prize by the progressive's current pool.
            return isWonJackpot
                ? GetAllWonJackpotPrizePool(jackpotId, progressiveId, spinResponse)
                : spinResponse.Progressive.GetProgressAccumulatedPrizePool(progressiveId);
        }
    }
}
