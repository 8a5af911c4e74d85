/*
 * A node in a graph of dependent tasks: it has start, process, execute, reset and complete steps,
 * flags for progress, completion and finished processing, and a dependency-readiness check.
 * Manager, string dependencies and result name are set through With methods that return the node,
 * so these calls can be chained.
 */
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.TaskResultNode
{
    public interface ITaskResultNode
    {
        void Start();
        Task Process();
        Task Execute();
        void Reset();
        bool DependencyReady();
        bool InProgress { get; }
        bool Completed { get; }
        bool IsProcessFinished { get; }
        void Complete();
        ITaskResultNode WithManager(TaskResultNodeManager manager);
        ITaskResultNode WithDependency(params string[] dependencies);
        ITaskResultNode WithResult(string result);
    }
}
