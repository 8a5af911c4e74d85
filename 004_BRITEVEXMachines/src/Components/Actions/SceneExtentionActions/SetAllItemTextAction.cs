/*
 * Creates one ChangeTextAction per node, all setting the same text. The action builder combines
 * them, and changeTextOnEnd is passed through to each one.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions
{
    public class SetAllItemTextAction : GeneratorActionBase
    {
        private readonly string _text;
        private readonly bool _changeTextOnEnd;

        public SetAllItemTextAction(AbstractNode[] items, IActionBuilder actionBuilder, string text, bool changeTextOnEnd = false) 
            : base(items, actionBuilder)
        {
            _text = text;
            _changeTextOnEnd = changeTextOnEnd;
        }

        protected override AbstractIntervalAction GetAction(int index, AbstractNode obj)
        {
            // The node is passed through a delegate, so ChangeTextAction reads it when it runs.
            return new ChangeTextAction(_text, () => obj, _changeTextOnEnd);
        }
    }
}
