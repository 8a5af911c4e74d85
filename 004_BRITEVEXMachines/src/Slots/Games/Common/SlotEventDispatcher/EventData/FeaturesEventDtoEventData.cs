/*
 * Wraps a FeaturesEventDto as slot event data by passing the value to the BaseEventData
 * constructor.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotEventDispatcher.EventData
{
    public class FeaturesEventDtoEventData : BaseEventData<FeaturesEventDto>
    {
        #region constructors

        public FeaturesEventDtoEventData(FeaturesEventDto value) : base(value)
        {
        }

        #endregion constructors
    }
}
