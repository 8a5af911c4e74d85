/*
 * Collects interval action builders and turns them into a list of built actions on demand.
 * Builders are kept in insertion order. Each BuildAllAnimation call asks every one of them to
 * build again, so the result holds one action per added builder, in that order.
 */
using Evtero.Actions.Interval;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    public class AnimationBuilder : IAnimationBuilder
    {
        private readonly List<IIntervalActionBuilder> _actionsBuilders;

        public AnimationBuilder()
        {
            _actionsBuilders = new List<IIntervalActionBuilder>();
        }

        public void AddIntervalActionBuilder(IIntervalActionBuilder intervalActionBuilder)
        {
            _actionsBuilders.Add(intervalActionBuilder);
        }

        public void AddIntervalActionBuilder(IIntervalActionBuilder[] intervalActionBuilders)
        {
            // Adds each element through the single-item overload, so the order follows the array;
            // a null array throws on Length.
            for (int i = 0; i < intervalActionBuilders.Length; i++)
            {
                AddIntervalActionBuilder(intervalActionBuilders[i]);
            }
        }

        public List<AbstractIntervalAction> BuildAllAnimation()
        {
            var intervalActio = new List<AbstractIntervalAction>();

            for (int i = 0; i < _actionsBuilders.Count; i++)
            {
                intervalActio.Add(_actionsBuilders[i].BuildAnimation());
            }

            return intervalActio;
        }
    }
}
