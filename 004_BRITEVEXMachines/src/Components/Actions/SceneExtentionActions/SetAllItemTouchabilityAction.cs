/*
 * Creates one instant action per node that sets its disabled flag to the opposite of the requested
 * touchability; the action builder combines them.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions
{
    public class SetAllItemTouchabilityAction : GeneratorActionBase
    {
        private readonly bool _isTouchable;

        public SetAllItemTouchabilityAction(AbstractNode[] items, IActionBuilder actionBuilder, bool isTouchable) : base(items, actionBuilder)
        {
            _isTouchable = isTouchable;
        }

        protected override AbstractIntervalAction GetAction(int index, AbstractNode obj)
        {
            // Both the cast to WidgetNode and the assignment happen when the action runs;
            // isTouchable true sets Disabled to false.
            return new FuncIntervalAction(() => ((WidgetNode)obj).Disabled = !_isTouchable);
        }
    }
}
