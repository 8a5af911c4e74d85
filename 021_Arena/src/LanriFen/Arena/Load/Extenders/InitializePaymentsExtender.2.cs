using SYDENOR.Common.Utils.TasksGraph;

namespace BRITEVEX.Arena.Load.Extenders
{
    // The payments' initialization as a node of a loading graph (TriviaFlowDependenciesLoader registers it with the
    // game features' extenders): the node runs the extender's own Execute, depending on nothing.
    public partial class InitializePaymentsExtender : IGraphBuilderExtender
    {
        public const string Identifier = "InitializePaymentsExtender";

        public void Register(TasksGraphBuilder graphBuilder)
        {
            graphBuilder.Node("Initialize Payments")
                .Identity(Identifier)
                .Result(Execute);
        }
    }
}
