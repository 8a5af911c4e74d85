/*
 * Hook for adding registrations to a TasksGraphBuilder.
 */
namespace SYDENOR.Common.Utils.TasksGraph
{
    public interface IGraphBuilderExtender
    {
        void Register(TasksGraphBuilder graphBuilder);
    }
}
