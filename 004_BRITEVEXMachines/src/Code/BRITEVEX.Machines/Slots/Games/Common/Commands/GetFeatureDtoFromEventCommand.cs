/*
 * Returns the FeaturesEventDto carried by the event when it is a FeatureBuilderEvent, and
 * otherwise the previously known dto. This lets callers keep the last feature state across
 * unrelated events.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GetFeatureDtoFromEventCommand : ICommandWithResult<FeaturesEventDto>
	{
		private readonly IEvent _event;
		private readonly FeaturesEventDto _previous;

		public GetFeatureDtoFromEventCommand(IEvent @event, FeaturesEventDto previous)
		{
			_event = @event;
			_previous = previous;
		}

		public void Execute()
		{
			var builderEvent = _event as FeatureBuilderEvent;
			Result = builderEvent != null ? builderEvent.FeaturesEventDto : _previous;
		}

		public FeaturesEventDto Result { get; private set; }
	}
}
