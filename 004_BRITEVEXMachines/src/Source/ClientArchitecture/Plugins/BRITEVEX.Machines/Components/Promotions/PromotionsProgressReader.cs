/*
 * Reads progressive-meter states from a spin response. The combined reader returns the response's
 * own progressive states when there are any. Otherwise it builds them from feature states of type
 * PROGRESSIVE_FEATURE. In that fallback, each feature's PROGRESS, PROGRESS_SIZE and prize pool
 * become one state. Two helpers fill in values of zero or less from finished-progress triggers of
 * the same feature.
 */
using Evtero.Ext;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using System;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
	internal class PromotionsProgressReader : IProgressReader
	{
		private readonly IProgressReader _defaultProgressReader = new DefaultProgressReader();
		private readonly IProgressReader _featureProgressReader = new ProgressFromFeaturesReader();

		public NreProgressiveState[] GetProgress(SpinResponseEx response)
		{
			// DefaultProgressReader returns null instead of an empty array, which lets ?? fall
			// through to the feature reader; the result is null when both find nothing.
			return _defaultProgressReader.GetProgress(response) ?? _featureProgressReader.GetProgress(response);
		}
	}

	internal class DefaultProgressReader : IProgressReader
	{
		public NreProgressiveState[] GetProgress(SpinResponseEx response)
		{
			if (response.ProgressiveStates.IsNullOrEmpty())
				return null;
			return response.ProgressiveStates;
		}
	}

	internal class ProgressFromFeaturesReader : IProgressReader
	{
		public NreProgressiveState[] GetProgress(SpinResponseEx response)
		{
			if (response.FeatureStates.IsNullOrEmpty())
				return null;
			var features = response.FeatureStates.Where(x=>x.FeatureType == "PROGRESSIVE_FEATURE").ToArray();
			if(features.IsNullOrEmpty())
				return null;

			var progress = new NreProgressiveState[features.Length];

			for (var i = 0; i < progress.Length; i++)
			{
				var currentProgress = features[i].GetFeatureStateValue("PROGRESS", Convert.ToInt32);
				var size = features[i].GetFeatureStateValue("PROGRESS_SIZE", Convert.ToInt32);
				var prizePool = features[i].GetPrizePoolAmount();

				currentProgress = HackForCurrentProgress(currentProgress, response, features[i]);
				prizePool = HackForPrizePool(prizePool, response, features[i]);

				// id is the position among the filtered progressive features, not the feature's
				// own FeatureId.
				progress[i] = new NreProgressiveState()
				{
					currentProgress = currentProgress,
					progressiveSize = size,
					coinsPrizePool = prizePool,
					id = i
				};
			}

			return progress;
		}

		private static int HackForCurrentProgress(int currentProgress, SpinResponseEx response, NreFeatureState feature)
		{
			// When progress reads zero or less but this spin fired a ProgressFinished trigger for
			// this feature, the meter is reported as full: progress equals PROGRESS_SIZE.
			if (currentProgress <= 0
				&& response.FeaturesTrigger.SafeGetFirstOrDefault(trigger => trigger.WinType == FeaturesType.ProgressFinished
					&& trigger.TriggerId == feature.FeatureId) != null)
			{
				currentProgress = feature.GetFeatureStateValue("PROGRESS_SIZE", Convert.ToInt32);
			}

			return currentProgress;
		}

		private static double HackForPrizePool(double coinsPrizePool, SpinResponseEx response, NreFeatureState feature)
		{
			// A pool of zero or less is replaced by the first prizePool among this feature's
			// ProgressFinished values; if there are none, FirstOrDefault yields the default value.
			if (coinsPrizePool <= 0)
			{
				coinsPrizePool = response.FeaturesTrigger.ByTrigger("PROGRESSIVE_FEATURE", feature.FeatureId)
					.GetValues<NreProgressFinishedInfo>(FeaturesType.ProgressFinished)
					.Select(finishInfo=>finishInfo.prizePool)
					.FirstOrDefault();
			}

			return coinsPrizePool;
		}
	}
}
