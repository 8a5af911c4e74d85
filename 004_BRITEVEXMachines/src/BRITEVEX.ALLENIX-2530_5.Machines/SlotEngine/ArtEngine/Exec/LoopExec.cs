/*
 * Repeats either a named animation or a container executor once for each item of a list. ParseList
 * builds the list from a bracketed literal or by looking up a collection in the message.
 * GenerateMessages turns each item into a per-item message combined with the outer message. In
 * "parallel" mode every item starts at once and a shared countdown calls the original Ended after
 * the last completion. In "series" mode Next starts item i+1 only when item i ends. An empty list
 * ends immediately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class LoopExec : BaseExec
    {
        private const string DefaultIndexName = "index";
        private const string DefaultValueName = "value";
        private const string DefaultAnimationType = "parallel";
        private readonly string _animType;
        private readonly IFeatureExecuter _container;
        private readonly string _animId;
        private readonly string _condition;
        private readonly string _listKey;
        private readonly string _processor;
        private readonly string _index;
        private readonly string _value;
        private readonly List<Action> _currentExecutionEndings = new List<Action>();

        public LoopExec(IFeatureExecuter container, string animType, string animId, string condition,
            string listKey, string processor, string index, string value)
            : base(null)
        {
            // A blank type means "parallel". Lowercasing lets "Series" match, and only "parallel"
            // and "series" select a branch in Exec's switch.
            _animType = string.IsNullOrWhiteSpace(animType) ? DefaultAnimationType : animType.ToLower();
            _container = container;
            _animId = animId;
            _condition = condition;
            _listKey = listKey;
            _processor = processor;
            _index = index;
            _value = value;
        }

        public override void Exec(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            var list = ParseList(_listKey, context.Message).Cast<object>().ToList();
            // The item count doubles as the countdown for parallel mode.
            var working = list.Count;
            // With no items, no child would ever call back, so the step ends and unregisters here.
            if (working == 0)
            {
                context.Ended();
                context.Executing.Remove(this);
                return;
            }

            var messages = new List<IDataMessage>();
            GenerateMessages(context, list, messages);
            switch (_animType)
            {
                case "parallel":
                    RunInParallel(context, messages, working);
                    break;
                case "series":
                    Next(context, _container, messages, 0);
                    break;
            }
        }

        private void RunInParallel(AnimationContext context, List<IDataMessage> messages, int working)
        {
            // The original callback is captured before children start, because each child gets its
            // own context or callback.
            var end = context.Ended;
            foreach (var m in messages)
            {
                // Every childEnded lambda captures the same working variable and passes it by ref,
                // so all completions decrement one counter. With 3 items the counter goes 3→2→1→0,
                // and the third completion calls end.
                var childEnded = new Action(() => CheckEnd(end, ref working));
                if (_container == null)
                {
                    // Without a container, the animation _animId plays with the item's message,
                    // and childEnded is its completion callback.
                    AnimationManager.PlayAnimation(context.FeatureId, _animId, context.Trigger, m, childEnded);
                }
                else
                {
                    // Each item gets a new context that shares the feature id, trigger,
                    // cancellation context and Executing list but carries the item's message.
                    // Because of this, parallel children do not overwrite one another's Ended.
                    var ctx = new AnimationContext(context.FeatureId, context.AnimId, context.Trigger, context.RanAnimationHash,
                        context.CancellationContext, m, context.Executing);
                    ctx.Ended += childEnded;
                    _container.Exec(ctx);
                }
            }
        }

        /// <summary>
        /// Fills messages in list order and returns how many items were processed.
        /// </summary>
        private int GenerateMessages(AnimationContext context, List<object> list, List<IDataMessage> messages)
        {
            var index = 0;
            foreach (var item in list)
            {
                IDataMessage m;
                // Without a processor, each item becomes {index: i, value: item} under the default
                // or configured key names. With a processor, a Func<int, object, IDataMessage> is
                // looked up in the message under that key and called with the index and the item.
                if (string.IsNullOrWhiteSpace(_processor))
                {
                    var indexName = string.IsNullOrWhiteSpace(_index) ?  DefaultIndexName : _index;
                    var valueName = string.IsNullOrWhiteSpace(_value) ? DefaultValueName : _value;
                    m = IndexMessage(index++, item, indexName, valueName);
                }
                else
                    m = context.Message.GetMessage<Func<int, object, IDataMessage>>(_processor)(index++, item);

                // Wraps the item message together with the outer message so both sets of data
                // reach the child.
                var composite = new CompositeMessage(new List<IDataMessage>{m, context.Message});
                messages.Add(composite);
            }
            return index;
        }

        /// <summary>
        /// The series path: position i plays, and its completion calls Next with i + 1. Once i
        /// reaches the count, the original context.Ended runs.
        /// </summary>
        private void Next(AnimationContext context, IFeatureExecuter container, IList<IDataMessage> messages, int i)
        {
            if (i >= messages.Count)
            {
                context.Ended();
                return;
            }

            var childEnded = new Action(() =>
            {
                Next(context, container, messages, i + 1);
            });

            if (container == null)
            {
                AnimationManager.PlayAnimation(context.FeatureId, _animId, context.Trigger, messages[i], childEnded);
            }
            else
            {
                var ctx = new AnimationContext(context.FeatureId, context.AnimId, context.Trigger, context.RanAnimationHash,
                                               context.CancellationContext, messages[i],
                                               context.Executing);
                ctx.Ended += childEnded;
                _container.Exec(ctx);
            }
        }

        /// <summary>
        /// Decrements the shared counter and calls ended only when the counter reaches exactly
        /// zero.
        /// </summary>
        private static void CheckEnd(Action ended, ref int index)
        {
            index--;
            if (index == 0)
                ended();
        }

        /// <summary>
        /// The key is first passed through ModifyName. Example: "[1:3,x]" captures "1:3,x", the
        /// range part expands to the ints 1, 2, 3, and "x" stays a string, giving [1, 2, 3, "x"].
        /// </summary>
        private static IEnumerable ParseList(string list, IDataMessage message)
        {
            var modList = list.ModifyName(message);
            // The lazy pattern takes only the first bracketed group. Text without brackets is used
            // as a message key for an IEnumerable.
            var m = Regex.Match(modList, @"\[(.*?)\]");
            if (m.Length == 0)
                return message.GetMessage<IEnumerable>(modList);
            var res = new List<object>();
            foreach (var v in m.Groups[1].Value.Split(','))
            {
                if (v.Contains(':'))
                {
                    var range = v.Split(':');
                    var from = int.Parse(range[0]);
                    var to = int.Parse(range[1]);
                    // The range is inclusive, so "2:5" gives 4 values. When "to" is one less than
                    // "from" the range is empty, and any lower "to" makes Enumerable.Range throw.
                    res.AddRange(Enumerable.Range(from, to - from + 1).Cast<object>());
                }
                else
                    res.Add(v);
            }
            return res;
        }

        private static IDataMessage IndexMessage(int index, object value, string indexName, string valueName)
        {
            return new Message(new Dictionary<string, object>
            {
                { indexName, index },
                { valueName, value }
            });
        }

        /// <summary>
        /// Disposes the container only; a named animation needs no disposal here.
        /// </summary>
        public override void Dispose()
        {
            _container?.Dispose();
            base.Dispose();
        }
    }
}
