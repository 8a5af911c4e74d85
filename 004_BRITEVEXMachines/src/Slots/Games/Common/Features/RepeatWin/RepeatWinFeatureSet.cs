/*
 * Stores the repeat-win settings and assembles the feature under the id "RepeatWin". The feature
 * id goes to the data builder; the scene names, patterns, indicator cap and sound name go to the
 * action source; detection uses the default detector. Each factory method builds a new object from
 * the stored values on every call.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.RepeatWin
{
	internal class RepeatWinFeatureSet : FeatureSetBase
	{
		private readonly int _featureId;
		private readonly string _featureAssetName;
		private readonly string _indicatorStateNamePattern;
		private readonly string _winAmountNamePattern;
		private readonly int _maxRepeatWinVisibleIndicators;
		private readonly string _winSoundName;

		internal RepeatWinFeatureSet(int featureId, string featureAssetName, string indicatorStateNamePattern, string winAmountNamePattern,
			int maxRepeatWinVisibleIndicators, string winSoundName)
		{
			_featureId = featureId;
			_featureAssetName = featureAssetName;
			_indicatorStateNamePattern = indicatorStateNamePattern;
			_winAmountNamePattern = winAmountNamePattern;
			_maxRepeatWinVisibleIndicators = maxRepeatWinVisibleIndicators;
			_winSoundName = winSoundName;
		}

		public override string Id
		{
			get { return "RepeatWin"; }
		}

		protected override FeatureActionSourceBaseCore CreateFeatureActionSourceBase()
		{
			// Constructing the action source overwrites the shared static indicator cap with this
			// set's value.
			return new RepeatWinActionSource(_featureAssetName, _indicatorStateNamePattern, _winAmountNamePattern, _maxRepeatWinVisibleIndicators, _winSoundName);
		}

		protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
		{
			return new RepeatWinDataBuilder(_featureId);
		}

		protected override FeatureDetectorBase CreateFeatureDetector()
		{
			return new DefaultFeatureDetector();
		}
	}
}
