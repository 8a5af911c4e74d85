/*
 * Merges the anticipation events of every source into one array. The outer list order is kept,
 * then the inner list order, so [[a, b], [c]] gives [a, b, c]. The configs and currentResponse are
 * not read, and empty input gives an empty array.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Collision
{
    using System.Collections.Generic;
    using System.Linq;

    using Logic;

    using Machines.Networking.Model;

    using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
    using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Contract;

    internal class AggregateAnticipationCollisionDataBuilder : ICollisionAnticipationDataBuilder
    {
        #region Implementation of ICollisionAnticipationDataBuilder

        public IReadOnlyList<AnticipationEvent> Collision(IReadOnlyList<IReadOnlyList<AnticipationEvent>> allAnticipationEvents, IReadOnlyList<AnticipationBaseTypeConfig> configs, SpinResponseEx currentResponse)
        {
            return allAnticipationEvents.SelectMany(e => e).ToArray();
        }

        #endregion
    }
}
