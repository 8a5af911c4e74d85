/*
 * Loads what the trivia flow needs by building a task graph from three load extenders (get
 * features, save features, initialize payments) and running all its nodes. Success is reported as
 * a bool, and any exception from building or running the graph, including cancellation, is logged
 * and turned into false.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Core.Utils;
using SYDENOR.Common.Utils.TasksGraph;

using SYDENOR.Common.Logging;

using BRITEVEX.Arena.Load.Extenders;

using XLog;

namespace BRITEVEX.Arena.Init.Trivia
{
    public class TriviaFlowDependenciesLoader : ITriviaFlowDependenciesLoader
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(TriviaFlowDependenciesLoader));
        
        private readonly LoadExtendersFactory _extendersFactory;

        public TriviaFlowDependenciesLoader(LoadExtendersFactory extendersFactory)
        {
            _extendersFactory = extendersFactory;
        }

        public async Task<bool> Load(CancellationToken cancellationToken)
        {
            try
            {
                // The token goes to the builder's start cancellation. Each built node's task is
                // collected so that one WhenAll covers the whole graph.
                Task[] tasks = CreateGraphNodesBuilder()
                    .WithStartCancellation(cancellationToken)
                    .WithLogger(Log)
                    .Build()
                    .Select(n => n.Task)
                    .ToArray();

                Log.Info(LogCategory.Application | LogCategory.Init, "Start loading Trivia dependencies...");
                // WhenAll throws if any node task faults or is canceled, which sends control to
                // the catch block.
                await Task.WhenAll(tasks);
                Log.Info(LogCategory.Application | LogCategory.Init, "Loading Trivia dependencies completed.");
            }
            catch (Exception ex)
            {
                Log.Error(LogCategory.Application | LogCategory.Init, "Exception occures on loading Trivia dependencies: ", ex);
                return false;
            }
            return true;
        }

        private TasksGraphBuilder CreateGraphNodesBuilder()
        {
            TasksGraphBuilder tgBuilder = new TasksGraphBuilder();
            
            // The save node waits for GameFeatures through its declared dependency, so the graph
            // links nodes by dependencies rather than by this registration order.
            _extendersFactory.Get<GetGameFeaturesExtender>().Register(tgBuilder);
            _extendersFactory.Get<SaveGameFeaturesExtender>().Register(tgBuilder);
            _extendersFactory.Get<InitializePaymentsExtender>().Register(tgBuilder);
            
            return tgBuilder;
        }
    }
}
