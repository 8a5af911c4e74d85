/*
 * Runs one node of a task graph. BuildDependencies turns the names in NodeData into parent nodes.
 * The first read of Task then starts GetTask, which waits for the simple parents and gathers the
 * result parents' values as arguments. It then runs the factory or the action. The task is cached,
 * so a parent shared by several children runs once. The token is checked on each read of Task and
 * after each parent finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;
using XLog;

namespace SYDENOR.Common.Utils.TasksGraph
{
	public class TaskNode
	{
		protected XLog.Logger Log;

		public TaskNode(Func<object[], Task> taskFactory, TaskNodeData nodeData) : this(nodeData)
		{
			_taskFactory = taskFactory;
		}

		public TaskNode(Action<object[]> action, TaskNodeData nodeData) : this(nodeData)
		{
			_action = action;
		}

		protected TaskNode(TaskNodeData nodeData)
		{
			NodeData = nodeData;
		}

		public void AddLogger(XLog.Logger log)
		{
			Log = log;
		}

		public TaskNodeData NodeData { get; private set; }

		public NodeDependency[] ResultParents { get; set; }
		public TaskNode[] SimpleParents { get; set; }

		private readonly Func<object[], Task> _taskFactory;
		private readonly Action<object[]> _action;

		/// <summary>
		/// A default token never signals, so checks pass until AddCancellationToken supplies one.
		/// </summary>
		protected CancellationToken CancellationToken = new CancellationToken();

		public void AddCancellationToken(CancellationToken cancellationToken)
		{
			CancellationToken = cancellationToken;
		}

		private Task _task;

		public virtual Task Task
		{
			get
			{
				CancellationToken.ThrowIfCancellationRequested();
				return _task ?? (_task = GetTask());
			}
		}

		public virtual object Result => null;

		protected async Task<object[]> GetArguments()
		{
			// Simple parents are awaited only to finish, and their results are dropped.
			var simpleParentTasks = SimpleParents?.Select(async parent =>
			{
				await parent.Task;
				CancellationToken.ThrowIfCancellationRequested();
			}).ToArray();

			if (simpleParentTasks != null)
				await Task.WhenAll(simpleParentTasks);

			// Arguments keep the order of ResultParents, because WhenAll returns results by
			// position: parents [A, B] give [resultA, resultB]. A HandleResult delegate receives
			// the parent's task and may replace its value.
			var parameter = ResultParents?.Select(async kvp =>
			{
				object result;
				if (kvp.HandleResult != null)
					result = await kvp.HandleResult(kvp.Node.Task);
				else
				{
					await kvp.Node.Task;
					result = kvp.Node.Result;
				}
				CancellationToken.ThrowIfCancellationRequested();
				return result;
			}).ToArray();

			// With no result parents the arguments are null, not empty.
			var resultParentsResult = parameter != null
				? await Task.WhenAll(parameter)
				: null;

			return resultParentsResult;
		}

		private async Task GetTask()
		{
			var objects = await GetArguments();

			Log.Info(LogCategory.Application, $"Starting task \"{NodeData.Name}\"...");
			// The factory wins when set. A node built only by the protected constructor relies on
			// a subclass overriding Task.
			if (_taskFactory != null)
				await _taskFactory.Invoke(objects);
			else
			{
				_action(objects);
			}

			Log.Info(LogCategory.Application, $"Task \"{NodeData.Name}\" completed.");
		}

		public void BuildDependencies(IReadOnlyDictionary<string, TaskNode> parentNodes)
		{
			ResultParents = FillDependencies(NodeData.ResultParents, parentNodes);
			SimpleParents = FillDependencies(NodeData.SimpleParents, parentNodes);
		}

		private static TaskNode[] FillDependencies(IList<string> dependencyIdentities,
			IReadOnlyDictionary<string, TaskNode> parents)
		{
			TaskNode[] dependencies = null;
			if (dependencyIdentities != null)
			{
				dependencies = new TaskNode[dependencyIdentities.Count];
				for (int i = 0; i < dependencyIdentities.Count; i++)
				{
					// The indexer throws KeyNotFoundException for a name not in parents.
					dependencies[i] = parents[dependencyIdentities[i]];
				}
			}
			return dependencies;
		}

		private static NodeDependency[] FillDependencies(IList<DependencyIdentity> dependencyIdentities,
			IReadOnlyDictionary<string, TaskNode> parents)
		{
			NodeDependency[] dependencies = null;
			if (dependencyIdentities != null)
			{
				dependencies = new NodeDependency[dependencyIdentities.Count];
				for (int i = 0; i < dependencyIdentities.Count; i++)
				{
					var dependencyIdentity = dependencyIdentities[i];
					dependencies[i] = new NodeDependency(parents[dependencyIdentity.Identity],
						dependencyIdentity.HandleResult);
				}
			}
			return dependencies;
		}
	}
}
