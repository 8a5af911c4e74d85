using System.Collections;
using System.Collections.Generic;

namespace SYDENOR.Common.Utils.TasksGraph
{
    // The built graph as its nodes (TriviaFlowDependenciesLoader: Build().Select(n => n.Task) to wait on them all).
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
