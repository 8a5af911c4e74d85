/*
 * Art-engine step that starts all its child executors at once and ends only when every child has
 * reported its end. Each child runs with its own AnimationContext that shares the parent's
 * identifiers, message and Executing set, but whose end callback decrements a shared counter.
 */
using System.Collections.Generic;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class ContainerParallelExec : BaseExec
    {
        private readonly List<IFeatureExecuter> _list;
        private readonly string _condition;
        private readonly string _tag;

        public ContainerParallelExec(List<IFeatureExecuter> list, string condition, string tag)
            : base(null)
        {
            // A null list becomes empty, which makes Exec end at once.
            _list = list ?? new List<IFeatureExecuter>();
            _condition = condition;
            _tag = tag;
        }

        public string Tag
        {
            get { return _tag; }
        }

        public override void Exec(AnimationContext context)
        {
            if (!_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            var ended = context.Ended;
            // Counter shared by all child callbacks; the parent's end callback runs when it
            // reaches 0.
            var working = _list.Count;
            if (working == 0)
            {
                ended();
                return;
            }

            // ToArray iterates a snapshot, so a child that changes the list while it runs does not
            // break the loop.
            foreach (var executor in _list.ToArray())
            {
                var child = executor;
                var ctx = new AnimationContext(context.FeatureId, context.AnimId, context.Trigger, context.RanAnimationHash,
                    context.CancellationContext, context.Message, context.Executing);
                // Guards against a child calling its end callback twice, which would otherwise
                // count down for another child.
                var childDone = false;
                ctx.Ended = () =>
                {
                    if (childDone)
                        return;
                    childDone = true;
                    context.Executing.Remove(child);
                    // With three children, the third distinct end takes working from 1 to 0 and
                    // fires the parent's callback exactly once.
                    if (--working == 0)
                        ended();
                };
                // Registered before Exec because a child may finish synchronously inside Exec and
                // remove itself.
                context.Executing.Add(child);
                child.Exec(ctx);
            }
        }

        /// <summary>
        /// Disposes every child, then the base.
        /// </summary>
        public override void Dispose()
        {
            _list.Each(x => x.Dispose());
            base.Dispose();
        }
    }
}
