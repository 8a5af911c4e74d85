/*
 * Turns a spin response into a RepeatWinModelDto. The amount list starts with the progressive pool
 * for the configured feature id, followed by the positive delayed prize pools. The flag records
 * whether a combination trigger of the repeat-win type fired. The same object serves as the view
 * DTO, so the view step only casts.
 */
using System.Collections.Generic;
using System.Linq;

using Core.ExtensionMethods;

using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.RepeatWin
{
	public class RepeatWinDataBuilder : FeatureDataBuilderBase
	{
		private readonly int _featureId;

		public RepeatWinDataBuilder(int featureId)
		{
			_featureId = featureId;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			List<double> repeatWins = GetRepeatWins(featureContext.CurrentResponse);
			bool isWinRepeatWin = IsWinRepeatWin(featureContext.CurrentResponse);
			return new RepeatWinModelDto(repeatWins, isWinRepeatWin);
		}

		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
		{
			return (RepeatWinModelDto) featureModelDto;
		}

		protected static bool IsWinRepeatWin(SpinResponseEx response)
		{
			return response.FeaturesTrigger.Any(x => x.TriggerType == "COMBINATION" && x.WinType == FeaturesType.RepeatWin);
		}

		protected List<double> GetRepeatWins(SpinResponseEx response)
		{
			var result = new List<double>();
			double currentJackpot = response.Progressive.GetProgressAccumulatedPrizePool(_featureId);
			// When the accumulated pool is zero or less, the list stays empty and the delayed
			// pools are not read; pool 0 with delayed pools 50 and 20 yields an empty list.
			if (currentJackpot > 0)
			{
				result.Add(currentJackpot);
				// Delayed pools with amount 0 or less are dropped: pool 300 with delayed amounts
				// 50, 0 and 20 gives [300, 50, 20].
				double[] prizePoolsWithoutRepeatWin = response.FeatureStates.Where(x => x.FeatureType == "DELAYED_PRIZE_POOL")
					.Select(feature => feature.GetPrizePoolAmount()).Where(x => x > 0).ToArray();
				result.AddRange(prizePoolsWithoutRepeatWin);
			}
			
			return result;
		}

	}
}
