/*
 * Extends the base jackpot info factory in two ways: jackpot ids given to the constructor are
 * hidden, and during free spins the not-collecting seed is scaled by the free-spins multiplier.
 * The base GetJackpotSeed calls the overridable seed method, so this scaling reaches both the
 * current seed and the previous prize pool.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder
{
    using System;
    using System.Linq;

    using GameNRE.Model;

    using JetBrains.Annotations;

    using Machines.Networking.Model;

    [UsedImplicitly]
    public class MultiplierReelsJackpotModelInfoFactory : ReelsJackpotModelInfoFactory
    {
        private readonly int[] _invisibleJackpotIds;
        public MultiplierReelsJackpotModelInfoFactory(int[] invisibleJackpotIds)
        {
            _invisibleJackpotIds = invisibleJackpotIds;
        }

        protected override bool IsJackpotVisible(int jackpotId)
        {
            // Any id listed in the constructor array is hidden. The array must not be null, since
            // Array.IndexOf throws on a null array.
            if (Array.IndexOf(_invisibleJackpotIds, jackpotId) > -1) return false;
            return true;
        }

        protected override double GetJackpotNotCollectSeed(int jackpotId, SpinResponseEx responseEx)
        {
            NreFeatureState jackpotFeatureState = responseEx.FeatureStates.FirstOrDefault(x => x.FeatureId == jackpotId && x.FeatureType == "PROGRESSIVE_FEATURE");

            double seed = jackpotFeatureState.GetPrizePoolAmount();
            // Scales the seed on the spin that starts free spins, or while free spins remain. For
            // example, a pool amount of 1000 with multiplier 3 gives 3000.
            if (responseEx.FreeSpins.IsBegin ||
                (responseEx.FreeSpins.Count > 0 &&
                 responseEx.TotalFreeSpins > 0))
                seed *= responseEx.FreeSpinsMultiplier;

            return seed;
        }
        protected override double GetPreviousPrizePool(int jackpotId, IStartGameConfig startGameConfig, SpinResponseEx spinResponseEx, BetManager betManager, IReelsJackpotPrizePoolCalculator prizePoolCalculator)
        {
            double seed = IsCollectingJackpot(jackpotId, spinResponseEx) ? 0 : GetJackpotSeed(jackpotId, spinResponseEx);
            double multiplier = GetMultiplier(jackpotId, startGameConfig, betManager);

            // Unlike the base version, this also passes the free-spins multiplier as the
            // calculator's fourth argument.
            return prizePoolCalculator.CalculatePrizePool(seed, betManager.TotalBet, multiplier, spinResponseEx.FreeSpinsMultiplier);
        }
    }
}
