/*
 * Builder for interval actions. It adds single actions or collections, always or only when a
 * condition holds, and appends another builder. Build then returns one action made from the
 * collected actions or from actions passed in directly.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public interface IActionBuilder
    {
        /// <summary>
        /// Only this overload returns the builder, so only single-action adds can be chained.
        /// </summary>
        IActionBuilder Add(AbstractIntervalAction action);
        void Add(IReadOnlyCollection<AbstractIntervalAction> actions);
        void AddIf(bool condition, AbstractIntervalAction action);
        void AddIf(bool condition, IReadOnlyCollection<AbstractIntervalAction> actions);
        void AppendBuilder(IActionBuilder actionBuilder);
        
        /// <summary>
        /// The params and List overloads take their actions from the caller.
        /// </summary>
        AbstractIntervalAction Build();
        AbstractIntervalAction Build(params AbstractIntervalAction[] actions);
        AbstractIntervalAction Build(List<AbstractIntervalAction> actions);
    }
}
