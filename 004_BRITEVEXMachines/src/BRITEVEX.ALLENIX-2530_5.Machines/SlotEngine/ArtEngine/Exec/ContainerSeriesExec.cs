/*
 * Runs a list of child executors one after another, but only when the condition evaluated against
 * the context's message holds. Exec captures the original completion callback and calls Next,
 * which swaps context.Ended for a per-child callback before starting each child. When a child
 * calls that callback, the next child starts, the finished child leaves context.Executing, and the
 * callback leaves the pending list. After the last child, the captured original callback runs. One
 * shared context object is reused and mutated for every child.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class ContainerSeriesExec : BaseExec
    {
        private readonly List<Action> _currentExecutionEndings = new List<Action>();
        private readonly List<IFeatureExecuter> _list;
        private readonly string _condition;
        private readonly string _tag;

        public ContainerSeriesExec(List<IFeatureExecuter> list, string condition, string tag)
            : base(null)
        {
            _condition = condition;
            _tag = tag;
            _list = list;
        }

        public override void Exec(AnimationContext context)
        {
            // A false condition completes at once without base.Exec, so nothing gets registered
            // for this step.
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            // The current context.Ended is passed by value here because Next overwrites
            // context.Ended for each child.
            Next(0, context.Ended, context);
        }

        private void Next(int index, Action ended, AnimationContext context)
        {
            if (_list != null && _list.Count > index)
            {
                // The post-increment means the callback below carries the following position. With
                // three children, child 0's callback calls Next(1, …) and child 2's callback calls
                // Next(3, …), which reaches the else branch.
                var executor = _list[index++];

                var childEnded = new Action(() =>
                {
                    Next(index, ended, context);
                });

                // Delegates run in the order they were added, so the next child starts before the
                // finished one is removed from Executing.
                childEnded += () =>

                {
                    context.Executing.Remove(executor);
                };

                childEnded += () => { _currentExecutionEndings.Remove(childEnded); };

                _currentExecutionEndings.Add(childEnded);
                // The child must call context.Ended to advance the series. If it never does, later
                // children never start.
                context.Ended = childEnded;
                context.Executing.Add(executor);
                executor.Exec(context);
            }
            else ended?.Invoke();
        }

        public override void Dispose()
        {
            // Disposes every child, including children that never ran.
            _list.Each(x => x.Dispose());
            base.Dispose();
        }
    }
}
