/*
 * Turns a retrigger event context into a single IEvent for the event system.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.FriendBonusImpulseChange;

namespace BRITEVEX.Machines.Slots.Games.Common.RetriggerEventsSystem
{
    public interface IRetriggerEventsBuilder
    {
        IEvent Build(RetriggerEventContext context);
    }
}
