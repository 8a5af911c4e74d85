/*
 * Holds the built nodes, runs all their tasks together, and can gather every failure afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.TasksGraph
{
    public partial class TasksGraph
    {
        public TasksGraph(IReadOnlyList<TaskNode> nodes)
        {
            Nodes = nodes;
        }

        public IReadOnlyList<TaskNode> Nodes { get; private set; }

        public virtual async Task RunAllTasks()
        {
            // Awaiting WhenAll rethrows only the first failure; GetAggregateException collects all
            // of them.
            await Task.WhenAll(Nodes.Select(n => n.Task).ToList());
        }

        public AggregateException GetAggregateException()
        {
            var list = new List<Exception>();

            foreach (var node in Nodes)
            {
                // If reading node.Task throws, or it is null so IsFaulted throws, that exception
                // is recorded instead of stopping the loop.
                try
                {
                    Task task = node.Task;
                    if (task.IsFaulted)
                    {
                        list.AddRange(task.Exception.InnerExceptions);
                    }
                }
                catch (Exception e)
                {
                    list.Add(e);
                }
            }

            // Returned even when no task failed, with an empty inner list.
            return new AggregateException(list);
        }
    }
}
