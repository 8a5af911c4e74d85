/*
 * Pairs a string identity with an optional callback that turns a finished task into an object
 * result; the one-argument constructor leaves the callback null.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.TasksGraph
{
	public struct DependencyIdentity
	{
		public DependencyIdentity(string identity) : this(identity, null) { }

		public DependencyIdentity(string identity, Func<Task, Task<object>> handleResult)
			: this()
		{
			Identity = identity;
			HandleResult = handleResult;
		}

		public string Identity { get; private set; }

		public Func<Task, Task<object>> HandleResult { get; private set; }
	}
}
