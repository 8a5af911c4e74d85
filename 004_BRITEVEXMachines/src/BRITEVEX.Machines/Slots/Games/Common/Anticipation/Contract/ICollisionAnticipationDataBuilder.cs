/*
 * Takes a list of anticipation event lists, the anticipation type configs and the current spin
 * response. It returns one read-only list of events with their collisions resolved.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Contract
{
    public interface ICollisionAnticipationDataBuilder
    {
        IReadOnlyList<AnticipationEvent> Collision(IReadOnlyList<IReadOnlyList<AnticipationEvent>> allAnticipationEvents,
            IReadOnlyList<AnticipationBaseTypeConfig> configs, SpinResponseEx currentResponse);
    }
}
