/*
 * Chooses the animation for a feature. If the feature's builder info in the FeaturesEventDto is
 * available, Result is the animation looked up by feature id and animation set id; otherwise it is
 * the fallback action given at construction.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GetFeatureAnimationCommand : ICommandWithResult<AbstractIntervalAction>
	{
		private readonly FeaturesEventDto _featuresEventDto;
		private readonly string _featureAnimationSetId;
		private readonly string _featureId;
		private readonly AbstractIntervalAction _baseAction;

		public GetFeatureAnimationCommand(FeaturesEventDto featuresEventDto, string featureId, string featureAnimationSetId,
			AbstractIntervalAction baseAction = null)
		{
			_featuresEventDto = featuresEventDto;
			_featureAnimationSetId = featureAnimationSetId;
			_featureId = featureId;
			// With no fallback supplied an EmptyIntervalAction is used, so the unavailable branch
			// never yields null.
			_baseAction = baseAction ?? new EmptyIntervalAction(0);
		}

		public void Execute()
		{
			Result = _featuresEventDto.GetFeatureBuilderInfo(_featureId).IsAvailable
				? _featuresEventDto.GetAnimationById(_featureId, _featureAnimationSetId) : _baseAction;
			}

		public AbstractIntervalAction Result { get; private set; }
	}
}
