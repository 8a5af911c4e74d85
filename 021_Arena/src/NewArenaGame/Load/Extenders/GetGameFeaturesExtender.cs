/*
 * Adds a loading-graph node that fetches the game feature list from the lobby API and wraps it in
 * a GameFeatures result. Register declares the node and gives it GetFeaturesTask, which the graph
 * runs to produce that result.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils.TasksGraph;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class GetGameFeaturesExtender : IGraphBuilderExtender
	{
		//-------------------------------------------------------------
		// Methods (Public)
		//-------------------------------------------------------------
		public GetGameFeaturesExtender(ILobbyApi lobbyApi, ExecutionStrategies executionStrategies)
		{
			_lobbyApi = lobbyApi;
			_executionStrategies = executionStrategies;
		}

		public void Register(TasksGraphBuilder graphBuilder)
		{
			graphBuilder
				.Node("Get Game Features")
				.Result(GetFeaturesTask);
		}

		//-------------------------------------------------------------
		// Methods (Private)
		//-------------------------------------------------------------
		private async Task<GameFeatures> GetFeaturesTask()
		{
			Log.Debug(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "Get list of features");

			// Asks for every value of the GameFeature enum. Retries on exceptions up to the client
			// HTTP retry limit, with a warning-logging callback for failures and an empty
			// FeatureDto array as the fallback value.
			var sourceFeatures = await Exec.AsyncBlock(() => _lobbyApi.GetFeatures(Enum.GetValues(typeof(GameFeature)).Cast<GameFeature>()))
				.With(func => _executionStrategies.RetryOnException(func, e => Log.Warn(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "Failed to get list of features", e), Array<FeatureDto>.Empty, CancellationToken.None, CommonHttpSettings.ClientApiHttpMaximumRetries))
				.Build();
			// Wraps the returned list, which may be the empty fallback.
			return new GameFeatures(sourceFeatures);
		}

		//-------------------------------------------------------------
		// Fields (Private)
		//-------------------------------------------------------------
		private readonly ILobbyApi _lobbyApi;

		private readonly ExecutionStrategies _executionStrategies;

		private static readonly Logger Log = LogManager.Default.GetLogger("GetGameFeaturesExtender");
	}
}
