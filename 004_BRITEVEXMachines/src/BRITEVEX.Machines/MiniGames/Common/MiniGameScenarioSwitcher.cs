/*
 * Chooses one of several registered scenarios by an integer key and forwards every start, restore
 * and preload call to it. The key is the chosen bonus room from the spin response unless
 * ScenarioKey is overridden. Subclasses register factories in InitScenarios, which runs lazily on
 * the first CurrentMiniGame access. Each factory runs at most once per key and receives getters
 * over this object's Engine, Processor and ResultSource. Scenarios registered with a cancellation
 * token source share this object's token and leave completing the result to the switcher.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Common
{
	public abstract class MiniGameScenarioSwitcher: MiniGameBaseNewEngine
	{
		protected IMiniGameBaseNewEngine CurrentMiniGame
		{
			get
			{
				if (_scenarios.Count == 0)
				{
					InitScenarios();
				}
				var key = ScenarioKey;
				if (!_scenarios.ContainsKey(key))
				{
					throw new Exception($"There is no scenario for {ScenarioKey} key.");
				}
				var scenario = _scenarios[key];
				// The instance is cached, so later accesses with the same key reuse it. A change
				// of key creates another instance, while the previous one stays alive until
				// OnDispose.
				if (scenario.Minigame == null)
				{
					scenario.Minigame = scenario.FactoryFunc(() => Engine, () => Processor,
						() => ResultSource, IsReplayAvailable, AdditionalParams);
				}
				return scenario.Minigame;
			}
		}

		protected abstract void InitScenarios();

		protected virtual int ScenarioKey
		{
			get
			{
				return AdditionalParams.SpinResponse.BonusChoosenRoom;
			}
		}

		private readonly Dictionary<int, ScenarioItem> _scenarios;

		protected MiniGameScenarioSwitcher():base()
		{
			_scenarios = new Dictionary<int, ScenarioItem>();
		}

		protected void AddScenario(int key, Func<Func<IEvteroEngine>, Func<Processor>, Func<TaskCompletionSource<Result>>, Func<Task<bool>>, AdditionalBonusGameParams, MiniGameScenarioBase> scenario)
		{
			if (_scenarios.ContainsKey(key))
			{
				throw new Exception($"Scenario with {key} key has already existed.");
			}

			var item = new ScenarioItem
			{
				FactoryFunc = scenario
			};
			_scenarios.Add(key, item);
		}

		protected void AddScenario(int key, Func<Func<IEvteroEngine>, Func<Processor>, Func<Task<bool>>, AdditionalBonusGameParams, System.Threading.CancellationTokenSource, MiniGameScenarioBase> scenario)
		{
			// The wrapper drops the result-source getter and passes this switcher's
			// CancellationTokenSource instead.
			AddScenario(key, (getEngineFunc, getProcessorFunc, getResultSourceFunc, isReplayAvailable, additionalParams) =>
				scenario(getEngineFunc, getProcessorFunc, isReplayAvailable, additionalParams, CancellationTokenSource));
			_scenarios[key].HandsOnResult = true;
		}

		protected void SetSharing(bool isShare)
		{
			// IsAuto becomes the flag passed to Result when HandOnResult completes the result for
			// token-source scenarios.
			IsAuto = isShare;
		}

		public override Task OnStart()
		{
			return HandOnResult(CurrentMiniGame.OnStart());
		}

		public override Task OnRestore()
		{
			return HandOnResult(CurrentMiniGame.OnRestore());
		}

		private async Task HandOnResult(Task scenarioTask)
		{
			await scenarioTask;
			// ScenarioKey is read again after the await. TrySetResult leaves an already-set result
			// untouched, such as one set by IsReplayAvailable.
			if (_scenarios[ScenarioKey].HandsOnResult)
			{
				ResultSource.TrySetResult(new Result(IsAuto));
			}
		}

		protected override void OnDispose()
		{
			foreach (var scenario in _scenarios.Values)
			{
				if (scenario.Minigame != null)
					scenario.Minigame.Dispose();
			}
		}

		public override Task OnStartPreload()
		{
			return CurrentMiniGame.OnStartPreload();
		}

		public override Task OnRestorePreload()
		{
			return CurrentMiniGame.OnRestorePreload();
		}
		
		private class ScenarioItem
		{
			public Func<Func<IEvteroEngine>, Func<Processor>, Func<TaskCompletionSource<Result>>, Func<Task<bool>>, AdditionalBonusGameParams, MiniGameScenarioBase> FactoryFunc;
			public MiniGameScenarioBase Minigame;
			public bool HandsOnResult;
		}
	}
}
