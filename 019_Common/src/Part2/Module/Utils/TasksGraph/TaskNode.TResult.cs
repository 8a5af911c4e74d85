/*
 * Gives a graph node a typed result. The first read of ResultTask starts GetResult, which waits
 * for the parent arguments, runs the factory between log lines and caches the task, so later reads
 * share one run.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;

namespace SYDENOR.Common.Utils.TasksGraph
{
	public class TaskNode<TResult> : TaskNode
	{
		private readonly System.Func<object[], Task<TResult>> _taskFactory;


		public TaskNode(System.Func<object[], Task<TResult>> result, TaskNodeData nodeData) : base(nodeData)
		{
			_taskFactory = result;
		}

		/// <summary>
		/// A synchronous function is wrapped in Task.FromResult, so it still runs only after the
		/// parent arguments are ready.
		/// </summary>
		public TaskNode(System.Func<object[], TResult> result, TaskNodeData nodeData)
			: this(objects => Task.FromResult(result(objects)), nodeData)
		{
		}

		public override Task Task => ResultTask;

		private async Task<TResult> GetResult()
		{
			var objects = await GetArguments();

			Log.Info(LogCategory.Application, $"Starting task \"{NodeData.Name}\"...");
			TResult result = await _taskFactory.Invoke(objects);
			Log.Info(LogCategory.Application, $"Task \"{NodeData.Name}\" completed.");
			return result;
		}


		private Task<TResult> _task;

		public Task<TResult> ResultTask
		{
			get
			{
				CancellationToken.ThrowIfCancellationRequested();
				return _task ?? (_task = GetResult());
			}
		}

		/// <summary>
		/// Blocks until the cached task ends. Dependents read it only after awaiting Task.
		/// </summary>
		public override object Result => ResultTask.Result;
	}
}
