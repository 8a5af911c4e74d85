/*
 * Models one or more reel jackpots and computes their prize pools on demand. Each info holds fixed
 * data: visibility, whether it is collected, seed, total-bet multiplier, previous pool, trigger
 * icons and resource id. Pool values are not stored. Each query passes the seed, the bet manager's
 * current total bet and the multiplier to the injected calculator, so results follow bet changes.
 * Subclasses can override the per-jackpot pool, the reset pool and the core calculation.
 */
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot
{
	public class ReelsJackpotModelInfo
	{
		public readonly bool IsVisible;
		public readonly bool ShouldCollectPrizePool;
		public readonly double TotalBetMultiplier;
		public readonly double Seed;
		public readonly double PreviousPrizePool;
		public readonly int[] TriggerIcons;
		public readonly string ResourceId;

		public ReelsJackpotModelInfo(bool isVisible, bool shouldCollectPrizePool, double totalBetMultiplier,
			double seed, double previousPrizePool, int[] triggerIcons, string resourceId)
		{
			IsVisible = isVisible;
			ShouldCollectPrizePool = shouldCollectPrizePool;
			TotalBetMultiplier = totalBetMultiplier;
			Seed = seed;
			PreviousPrizePool = previousPrizePool;
			TriggerIcons = triggerIcons;
			ResourceId = resourceId;
		}
	}

	public class ReelsJackpotModelDto : IFeatureModelDto, IFeatureViewDto
	{
		protected readonly IReelsJackpotPrizePoolCalculator PrizePoolCalculator;
		protected readonly BetManager BetManager;
		public readonly IReadOnlyList<ReelsJackpotModelInfo> JackPotInfos;

		public ReelsJackpotModelDto(IReadOnlyList<ReelsJackpotModelInfo> jackPotInfos,
			IReelsJackpotPrizePoolCalculator prizePoolCalculator, BetManager betManager)
		{
			JackPotInfos = jackPotInfos;
			PrizePoolCalculator = prizePoolCalculator;
			BetManager = betManager;
		}
		/// <summary>
		/// The index must be valid for JackPotInfos; no range check is done.
		/// </summary>
		public virtual double GetCurrentPrizePool(int jackpotIndex)
		{
			return GetPrizePoolCore(JackPotInfos[jackpotIndex].Seed, BetManager.TotalBet,
				JackPotInfos[jackpotIndex].TotalBetMultiplier);
		}
		public double GetCollectedPrizePool()
		{
			var res = 0d;
			// Adds up the current pool of each jackpot flagged ShouldCollectPrizePool. For
			// example, with jackpots 0 and 2 flagged and pools of 50 and 120 at the current bet,
			// it returns 170. With none flagged it returns 0.
			for (var i = 0; i < JackPotInfos.Count; i++)
			{
				if (JackPotInfos[i].ShouldCollectPrizePool)
				{
					res += GetCurrentPrizePool(i);
				}
			}

			return res;
		}

		/// <summary>
		/// Recomputes the pool with a zero seed, leaving only the bet-derived part.
		/// </summary>
		public virtual double GetResetedPrizePool(int jackpotIndex)
		{
			return GetPrizePoolCore(0d, BetManager.TotalBet, JackPotInfos[jackpotIndex].TotalBetMultiplier);
		}

		public bool IsAnyJackpotCollected()
		{
			// IndexOf returns -1 when no info is flagged, so any index of 0 or more means at least
			// one jackpot is collected.
			return JackPotInfos.IndexOf(info => info.ShouldCollectPrizePool) > -1;
		}

		protected virtual double GetPrizePoolCore(double seed, double totalBet, double totalBetMultiplier)
		{
			// The final argument is always 1 here; overrides may call the calculator differently.
			return PrizePoolCalculator.CalculatePrizePool(seed, totalBet, totalBetMultiplier, 1);
		}
	}
}
