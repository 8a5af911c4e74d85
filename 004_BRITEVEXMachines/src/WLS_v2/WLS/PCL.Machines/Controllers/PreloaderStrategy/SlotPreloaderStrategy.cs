/*
 * Prepares a slot machine before play. Init starts a stopwatch, opens the "slot" content resources
 * and launches the start-game request, wrapped in a retry-without-internet strategy and an
 * error-popup strategy. BuildResult must run after Init, because it awaits that stored task. It
 * then initialises the bet manager, merges the game-specific JSON config over the defaults into
 * one GameConfig, and packs the response, environment, a still-pending contest info request and
 * the elapsed loading time into a SlotPreloaderResult. A cancelled token or a cancelled start
 * response yields an empty OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.JSON;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Config;
using BRITEVEX.Machines.Slots.Errors;
using BRITEVEX.Shared.API;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Slots.Config.Dto;
using BRITEVEX.Machines.UI.Errors;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
	public class SlotPreloaderStrategy : AbstractPreloaderStrategy<SlotPreloaderResult>
	{
		#region Nested Types

		public delegate SlotPreloaderStrategy Factory(int gameId, long contestId, int resourceId = 0);

		#endregion

		#region Constructor

		public SlotPreloaderStrategy(int gameId, long contestId,
			SlotFactory slotFactory, IContestApi contestApi,
			ExecutionStrategies executionStrategies,
			MachinesExecutionStrategies machinesExecutionStrategies,
			BetManager betManager, ScreenController screenController,
			MachineResourceFactory resourceManager
		) : base(gameId, executionStrategies, machinesExecutionStrategies, resourceManager, "SlotPreloaderStrategy")
		{
			_contestId = contestId;
			_contestApi = contestApi;
			_betManager = betManager;
			_components = slotFactory.GetSlotData(_gameId).SlotComponents;
			_coordinateSystem = screenController.GameCoordinateSystem;
		}

		#endregion

		#region Fields

		private readonly long _contestId;
		private readonly IContestApi _contestApi;
		private readonly BetManager _betManager;
		/// <summary>
		/// Assigned only by Init and awaited by BuildResult, so calling BuildResult first awaits
		/// null and throws.
		/// </summary>
		private Task<OperationResult<StartGameResponseEx>> _startRequesTask;
		private readonly Rectangle _coordinateSystem;
		/// <summary>
		/// Started in Init and read at the end of BuildResult, so LoadingTime spans the network
		/// request as well as config parsing.
		/// </summary>
		private Stopwatch _stopwatch;

		#endregion

		#region Overrides

		protected override string ContentDirectory
		{
			get { return "slot"; }
		}

		public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
		{
			_stopwatch = Stopwatch.StartNew();
			_resourceManager = _machineResourceFactory.Create(ContentDirectory);
			Log.Debug(LogCategory.Machine | LogCategory.Api, string.Format("Start game {0} in contest {1}", _gameId, _contestId));
			// The raw StartGame call gets two wrappers, one retrying with a popup while there is
			// no internet and one showing an error on an API response exception. Each wrapper is
			// handed an empty OperationResult as its fallback value and observes stopToken.
			_startRequesTask = Exec.AsyncBlock(() => gameApi.StartGame(_gameId, _contestId).AsOperationResult<StartGameResponseEx>())
				.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, viewContext,
					new OperationResult<StartGameResponseEx>(), stopToken))
				.With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, viewContext,
					new OperationResult<StartGameResponseEx>(), stopToken))
				.Build();
		}

		public async override Task<OperationResult<SlotPreloaderResult>> BuildResult(CancellationToken stopToken)
		{
			var env = new GameEnvironment();
			// Started before awaiting the start request, so both requests run concurrently; it is
			// not awaited here but handed on inside the result.
			Task<ContestInfoResponse> contestInfoTask = _contestApi.GetContestsInfo(_contestId, _gameId, 3, 3);

			var startResp = await _startRequesTask.ConfigureAwait(false);

			// Both cancellation checks return before the bet manager or any config is touched,
			// leaving no partial state behind.
			if (stopToken.IsCancellationRequested)
				return new OperationResult<SlotPreloaderResult>();
			if (startResp.IsCancelled)
				return new OperationResult<SlotPreloaderResult>();

			_betManager.Initialize(startResp.Result, _gameId);

			Log.Trace(LogCategory.Machine | LogCategory.Init, "Loading machine config");

			// The game-specific file game_config_{id}.json wins over game_config.json; for game 42
			// that is game_config_42.json. If neither exists, configStream is null, the using
			// block accepts it, and the defaults are used alone.
			using (var baseConfigStream = _resourceManager.OpenStream("default_config.json"))
			using (var configStream = _resourceManager.OpenStream(string.Format("game_config_{0}.json", _gameId)) ?? _resourceManager.OpenStream("game_config.json"))
			{
				// This dictionary is the merge target, so after Merge it holds the combined config
				// that is deserialized below.
				var baseConfigJson = new JSONReader().Read(baseConfigStream) as Dictionary<string, object>;

				if (configStream != null)
				{
					var configJson = new JSONReader().Read(configStream) as Dictionary<string, object>;

					Merge(configJson, baseConfigJson);
				}

				env.GameConfig =
					new GameConfig(
						(global::BRITEVEX.Machines.Slots.Config.Dto.Config)new JsonDeserializer(typeof(global::BRITEVEX.Machines.Slots.Config.Dto.Config)).Deserialize(baseConfigJson),
						_coordinateSystem.Height);
			}

			var result = new SlotPreloaderResult
			{
				ResourceProvider = _resourceManager,
				Response = startResp.Result,
				GameEnvironment = env,
				GameConfig = env.GameConfig,
				GameId = _gameId,
				ContestId = _contestId,
				ContestInfoTask = contestInfoTask,
				LoadingTime = _stopwatch.Elapsed,
			};
			return new OperationResult<SlotPreloaderResult>(result);
		}

		/// <summary>
		/// Deep-merges 'from' into 'to' in place, where nested dictionaries on both sides merge
		/// recursively and any other value, lists included, replaces the target's wholesale.
		/// Example: to {"reels":{"count":5,"speed":1}} and from {"reels":{"speed":2},"name":"x"}
		/// give {"reels":{"count":5,"speed":2},"name":"x"}.
		/// </summary>
		private void Merge(Dictionary<string, object> from, Dictionary<string, object> to)
		{
			foreach (var key in from.Keys)
			{
				if (to.ContainsKey(key) && to[key] is Dictionary<string, object> && from[key] is Dictionary<string, object>)
				{
					Merge(from[key] as Dictionary<string, object>, to[key] as Dictionary<string, object>);
				}
				else
				{
					to[key] = from[key];
				}
			}
		}

		#endregion
	}
}
