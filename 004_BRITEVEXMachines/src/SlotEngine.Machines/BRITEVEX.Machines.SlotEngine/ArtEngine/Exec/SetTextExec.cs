/*
 * Builds an interval action that sets the text of a BitmapTextNode found by resource id. The text
 * goes through ModifyName with the message and then StrToFormat with the configured formatter. A
 * failed condition gives a zero-length empty action. In multi mode, every BitmapTextNode under the
 * resource's root that has the same id gets the text, through one ChangeTextAction per node run in
 * sequence.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class SetTextExec : BaseActionExec
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SetTextExec");

        private readonly string _condition;
        private readonly string _resId;
        private readonly string _text;
        private readonly string _formatter;
        private readonly bool _multi;
        
        public SetTextExec(string condition, string resId, string text, string formatter, bool multi)
        {
            _condition = condition;
            _resId = resId;
            _text = text;
            _formatter = formatter;
            _multi = multi;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if(!_condition.GetCondition(context.Message))
                return new EmptyIntervalAction(0);
            var modifiedText = _text.ModifyName(context.Message);
            var text = modifiedText.StrToFormat(_formatter);
            var res = GetResource<BitmapTextNode>(_resId, context.Message);

            if (_multi)
            {
                var nodes = res.Root.FindAllById<BitmapTextNode>(res.Id);
                var actions = new List<AbstractIntervalAction>();
                foreach (var node in nodes)
                {
                    // A C# foreach variable is fresh on each iteration, so each lambda targets its
                    // own node.
                    actions.Add(new ChangeTextAction(text, () => node));
                }

                return new SequenceInterval(actions);
            }
            return new ChangeTextAction(text, () => res);
        }
    }
}
