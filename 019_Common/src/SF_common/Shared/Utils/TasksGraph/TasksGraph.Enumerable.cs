/*
 * Makes the task graph enumerable as its task nodes by handing out the Nodes collection's
 * enumerator; the non-generic form forwards to the generic one.
 */
using System.Collections;
using System.Collections.Generic;

namespace SYDENOR.Common.Utils.TasksGraph
{
    public partial class TasksGraph : IEnumerable<TaskNode>
    {
        public IEnumerator<TaskNode> GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
