namespace SYDENOR.Common.Utils.TasksGraph
{
    /// <summary>A part of the loading that adds its task nodes to the loading graph.</summary>
    public interface IGraphBuilderExtender
    {
        void Register(TasksGraphBuilder graphBuilder);
    }
}
