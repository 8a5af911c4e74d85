/*
 * Resolves task nodes from the Autofac container and runs them as their dependencies become
 * available. Nodes exchange data through a concurrent map keyed by string id, and a dependency
 * counts as resolved as soon as any node stores that id. ProcessWithCancellation loops, waiting 20
 * units on GameTimer between passes. Each Update pass completes finished nodes and starts ready,
 * idle ones on the thread pool. The loop stops when every node is completed, cancellation is
 * requested, or a node reports an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using XLog;

namespace SYDENOR.Common.Utils.TaskResultNode
{
    public class TaskResultNodeManager
    {
        protected static Logger Log = LogManager.Default.GetLogger("TaskResultNodeManager");
        private readonly IComponentContext _componentContext;
        private readonly Game _game;
        public Exception Exception { get; private set; }
        private readonly List<ITaskResultNode> _taskNodes = new List<ITaskResultNode>();
        private readonly ConcurrentDictionary<string, object> _results = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Callbacks invoked with the node's type name when a node is started and when it is marked
        /// completed.
        /// </summary>
        public Action<string> TaskNodeStarted = taskName => { };
        public Action<string> TaskNodeCompleted  = taskName => {};

        public TaskResultNodeManager(IComponentContext componentContext, Game game)
        {
            _componentContext = componentContext;
            _game = game;
        }

        /// <summary>
        /// Each added node is reset and bound to this manager before joining the list, so flags
        /// left on a reused instance do not carry over.
        /// </summary>
        public T Add<T>() where T : ITaskResultNode
        {
            var instance = _componentContext.Resolve<T>();
            instance.Reset();
            instance.WithManager(this);
            _taskNodes.Add(instance);

            return instance;
        }

        /// <summary>
        /// TryAdd keeps the first value, so a second SetResult with the same id is ignored.
        /// </summary>
        public void SetResult(string resultId, object obj)
        {
            _results.TryAdd(resultId, obj);
        }

        public bool DependencyResolved(string resultId)
        {
            return _results.ContainsKey(resultId);
        }

        /// <summary>
        /// Returns null for an unknown id, which cannot be told apart from a stored null.
        /// </summary>
        public object GetResult(string resultId)
        {
            object obj;
            _results.TryGetValue(resultId, out obj);
            return obj;
        }

        /// <summary>
        /// When a node has recorded an exception, it returns at once, keeping the nodes and
        /// results, and the caller reads Exception. Only completion and cancellation reach Clear.
        /// With no nodes added it clears immediately.
        /// </summary>
        public async Task ProcessWithCancellation(CancellationToken cancellationToken)
        {
            while (Completed() == false && cancellationToken.IsCancellationRequested == false)
            {
                Update(cancellationToken);

                if (Exception != null)
                {
                    return;
                }

                await GameTimer.Wait(20, _game.FramePulse, cancellationToken);
            }

            Clear();
        }

        public void OnCrashNodeResult(Exception e)
        {
            Exception = e;
        }

        /// <summary>
        /// A node is marked completed on the pass after its Process finishes. It is started only
        /// when its dependencies are ready and it is not already in progress. A node whose
        /// dependencies never resolve keeps the loop running until cancellation.
        /// </summary>
        private void Update(CancellationToken cancellationToken)
        {
            foreach (var taskNode in _taskNodes)
            {
                if (taskNode.IsProcessFinished)
                {
                    if (taskNode.Completed == false)
                    {
                        taskNode.Complete();
                        TaskNodeCompleted.Invoke(taskNode.GetType().Name);
                    }

                    continue;
                }

                if (taskNode.DependencyReady() &&
                    taskNode.InProgress == false)
                {
                    taskNode.Start();
                    TaskNodeStarted.Invoke(taskNode.GetType().Name);
                    // Process runs on the thread pool; its effects are seen here through the
                    // node's flags and the concurrent result map on later passes.
                    Task.Run(() => { return taskNode.Process(); }, cancellationToken);
                }
            }
        }

        private void Clear()
        {
            _taskNodes.Clear();
            _results.Clear();
        }

        /// <summary>
        /// True for an empty node list.
        /// </summary>
        private bool Completed()
        {
            foreach (var _ in _taskNodes)
            {
                if (_.Completed == false)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
