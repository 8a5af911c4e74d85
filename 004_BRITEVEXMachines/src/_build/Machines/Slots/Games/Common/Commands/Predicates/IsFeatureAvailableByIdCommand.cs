/*
 * Asks the features event DTO whether the feature with the given id is available and stores the
 * answer.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class IsFeatureAvailableByIdCommand : ICommandWithResult<bool>
	{
		private readonly FeaturesEventDto _featuresEventDto;
		private readonly string _featureId;
		private bool _result;

		public IsFeatureAvailableByIdCommand(FeaturesEventDto featuresEventDto, string featureId)
		{
			_featuresEventDto = featuresEventDto;
			_featureId = featureId;
		}

		public void Execute()
		{
			// The answer is captured when Execute runs; later changes to the DTO do not reach
			// Result until Execute is called again.
			_result = _featuresEventDto.IsFeatureAvailable(_featureId);
		}

		public bool Result => _result;

	}
}
