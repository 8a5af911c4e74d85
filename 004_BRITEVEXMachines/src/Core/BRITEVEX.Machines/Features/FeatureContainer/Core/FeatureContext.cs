/*
 * Immutable bundle of the scene nodes, event dispatcher and optional reel-position data that
 * Container hands to its action source when initializing it and creating animations. No argument
 * is checked, so any field may be null.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureContainer.Core
{
    public class FeatureContext
    {
        public readonly AbstractNode Resource;
        public readonly ContainerNode Holder;
        public readonly ISlotEventDispatcher Dispatcher;

        public readonly PositionOnReelsDto PositionOnReelsDto;

        public FeatureContext(AbstractNode resource, ContainerNode holder, ISlotEventDispatcher dispatcher,
            PositionOnReelsDto positionOnReelsDto = null)
        {
            Resource = resource;
            Holder = holder;
            Dispatcher = dispatcher;
            this.PositionOnReelsDto = positionOnReelsDto;
        }
    }
}
