/*
 * Base for one step in a dependency graph run by TaskResultNodeManager. A node lists the result
 * ids it needs and becomes ready once the manager holds every one of them. It publishes its own
 * outputs through SetResult for later nodes. The manager moves it through Reset, then Start (sets
 * InProgress), then Process (runs Execute and sets IsProcessFinished), then Complete (sets
 * Completed and clears InProgress).
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Src.Utils.Diagnostics.Assertions;
using XLog;

namespace SYDENOR.Common.Utils.TaskResultNode
{
    public abstract class TaskResultNodeBase : ITaskResultNode
    {
        protected static Logger Log = LogManager.Default.GetLogger("TaskResultNodeBase");
        private readonly List<string> _dependencies = new List<string>();
        private TaskResultNodeManager _manager;
        public bool InProgress { get; private set; }
        public bool Completed { get; private set; }
        public bool IsProcessFinished { get; private set; }

        public abstract Task Execute();

        /// <summary>
        /// Appends ids to the list DependencyReady checks, and returns this so calls can be chained
        /// after Add; duplicate ids are kept and simply checked twice.
        /// </summary>
        public ITaskResultNode WithDependency(params string[] dependencies)
        {
            foreach (var item in dependencies)
            {
                _dependencies.Add(item);
            }

            return this;
        }

        public ITaskResultNode WithResult(string result)
        {
            return this;
        }

        public ITaskResultNode WithManager(TaskResultNodeManager manager)
        {
            _manager = manager;
            return this;
        }

        /// <summary>
        /// True when the list is empty; otherwise it asks the manager about each id and stops at
        /// the first unresolved one. WithManager must have run first whenever any dependency
        /// exists.
        /// </summary>
        public bool DependencyReady()
        {
            foreach (var dependency in _dependencies)
            {
                if (_manager.DependencyResolved(dependency) == false)
                {
                    return false;
                }
            }

            return true;
        }

        public void Start()
        {
            InProgress = true;
        }

        /// <summary>
        /// An exception from Execute is recorded on the manager instead of propagating.
        /// IsProcessFinished is set either way, so the manager still marks the node completed on
        /// its next pass.
        /// </summary>
        public async Task Process()
        {
            try
            {
                await Execute();
            }
            catch (System.Exception e)
            {
                _manager.OnCrashNodeResult(e);
            }
            IsProcessFinished = true;
        }

        /// <summary>
        /// Clears all three flags, so an instance that the container hands out again starts from a
        /// fresh state.
        /// </summary>
        public void Reset()
        {
            IsProcessFinished = false;
            InProgress = false;
            Completed = false;
        }

        protected void SetResult(string resultId, object obj)
        {
            _manager.SetResult(resultId, obj);
        }

        protected object GetResult(string resultId)
        {
            return _manager.GetResult(resultId);
        }

        public void Complete()
        {
            Completed = true;
            InProgress = false;
        }
    }
}
