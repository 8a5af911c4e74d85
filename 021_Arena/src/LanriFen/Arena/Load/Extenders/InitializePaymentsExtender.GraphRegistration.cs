/*
 * Registers Execute as the result of the task-graph node named "Initialize Payments", with the
 * public Identifier constant as its identity so other code can refer to the node.
 */
using SYDENOR.Common.Utils.TasksGraph;

namespace BRITEVEX.Arena.Load.Extenders
{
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
