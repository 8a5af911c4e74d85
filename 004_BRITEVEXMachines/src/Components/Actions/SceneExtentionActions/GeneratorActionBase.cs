/*
 * A base for actions that apply one per-item action across a fixed array of nodes. Build asks the
 * subclass's GetAction for each node in array order, passing its index, and hands the resulting
 * array to the IActionBuilder, which decides how the actions combine.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions
{
    public abstract class GeneratorActionBase : BaseAction
    {
        private readonly AbstractNode[] _items;
        private readonly IActionBuilder _actionBuilder;

        protected GeneratorActionBase(AbstractNode[] items, IActionBuilder actionBuilder)
        {
            _items = items;
            _actionBuilder = actionBuilder;
        }

        protected override AbstractIntervalAction Build()
        {
            // The array is the same length as _items; with no items, the builder receives an empty
            // array.
            AbstractIntervalAction[] actions = new AbstractIntervalAction[_items.Length];
            for (int i = 0; i < _items.Length; i++)
            {
                AbstractNode node = _items[i];
                actions[i] = GetAction(i, node);
            }
            return _actionBuilder.Build(actions);
        }

        /// <summary>
        /// The index is the node's position in the items array; none of the subclasses here use it.
        /// </summary>
        protected abstract AbstractIntervalAction GetAction(int index, AbstractNode obj);
    }
}
