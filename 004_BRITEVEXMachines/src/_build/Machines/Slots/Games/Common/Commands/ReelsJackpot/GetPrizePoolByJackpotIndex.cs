/*
 * Reads the prize pool of one progressive jackpot from a spin response. It picks the user-targeted
 * contribution triggers of the progressive feature with that jackpot index, resolves them against
 * the whole trigger list, and keeps those of progressive win type. It then parses the first value
 * of the first match.
 */
using System;
using System.Globalization;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot
{
	public class GetPrizePoolByJackpotIndex : ICommandWithResult<double>
	{
		private readonly int _jackpotIndex;
		private readonly SpinResponseEx _response;
		private double _result;

		public GetPrizePoolByJackpotIndex(int jackpotIndex, SpinResponseEx response)
		{
			_jackpotIndex = jackpotIndex;
			_response = response;
		}

		public void Execute()
		{
			var winTrigger = _response.FeaturesTrigger.ByTrigger(FeaturesJsonConstants.Trigger.PROGRESSIVE_FEATURE, _jackpotIndex)
				.ByTargetType(FeaturesJsonConstants.TargetType.USER)
				.ByWinType(FeaturesType.Contribution)
				.GetFeatureTriggerWhereWinTypeIsTriggerType(_response.FeaturesTrigger, null)
				.ByWinType(FeaturesType.Progressive)
				.FirstOrDefault();

			if (winTrigger != null)
			{
				// The value is parsed with the invariant culture, so "1234.5" reads as 1234.5 on
				// any device locale; if no trigger is found, Result stays 0.
				_result = Convert.ToDouble(winTrigger.Values[0], CultureInfo.InvariantCulture);
			}
		}

		public double Result => _result;
	}
}
