/*
 * Pairs a TaskNode with a callback that turns a finished task into an object result; both are set
 * through the constructor.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.TasksGraph
{
	public struct NodeDependency
	{
		public NodeDependency(TaskNode node, Func<Task, Task<object>> handleResult)
			: this()
		{
			Node = node;
			HandleResult = handleResult;
		}

		public TaskNode Node { get; private set; }

		public Func<Task, Task<object>> HandleResult { get; private set; }
	}
}
