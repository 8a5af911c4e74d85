/*
 * Runs a bonus made of several rounds by handing each round to a scenario registered under a key
 * built from bonus level and round. Preload picks the scenario that matches the current response
 * and preloads it. Start or restore then runs that round and disposes it. It keeps looking up,
 * preloading, starting and disposing the next round scenario until the response's bonus state is
 * CLOSED. The current round is shared state set during preload, so a preload call must come before
 * OnStart or OnRestore.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class BonusMultiRoundScenarioBase : MiniGameScenarioBase
    {
        private readonly IRoundKeyProvider _roundKeyProvider;
        private readonly Dictionary<string, MiniGameScenarioBase> _scenariosByLevelAndRound;

        private MiniGameScenarioBase _currentRound;

        public BonusMultiRoundScenarioBase(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<Task<bool>> isReplayAvailable,
            AdditionalBonusGameParams additionalParams, System.Threading.CancellationTokenSource cancellationTokenSourceFunc, IRoundKeyProvider roundKeyProvider = null)
            : base(getEngineFunc, getProcessorFunc, isReplayAvailable, additionalParams, cancellationTokenSourceFunc)
        {
            _scenariosByLevelAndRound = new Dictionary<string, MiniGameScenarioBase>();
            // Without a provider, keys combine level and round, so the same round number at
            // different levels maps to different scenarios.
            _roundKeyProvider = roundKeyProvider ?? new LevelRoundKeyProvider();
        }

        /// <summary>
        /// Uses the processor's start response until LastBonusResponse is set, then the latest
        /// bonus response; both the round lookup and the CLOSED check read it.
        /// </summary>
        protected GameNRE.Model.CommonResponse CurrentResponse => LastBonusResponse == null ? Processor.StartResponse : Processor.LastBonusResponse;


        public void AddRoundScenario(int bonusLevel, int bonusRound, MiniGameScenarioBase item)
        {
            // Registering the same level and round again replaces the earlier scenario.
            _scenariosByLevelAndRound[_roundKeyProvider.GetRoundKey(bonusLevel, bonusRound)] = item;
        }

        public override Task OnRestore()
        {
            return OnRestoreAll();
        }

        public override Task OnRestorePreload()
        {
            _currentRound = GetScenarioByKey(_roundKeyProvider.GetRoundKey(CurrentResponse.bonusLevel, CurrentResponse.bonusRound));

            return _currentRound.OnRestorePreload();
        }

        public override Task OnStart()
        {
            return OnStartAll();
        }

        public override Task OnStartPreload()
        {
            _currentRound = GetScenarioByKey(_roundKeyProvider.GetRoundKey(CurrentResponse.bonusLevel, CurrentResponse.bonusRound));

            return _currentRound.OnStartPreload();
        }

        protected async Task OnRestoreAll()
        {
            await _currentRound.OnRestore();
            _currentRound.Dispose();

            await OnCycleLevels();
        }

        protected async Task OnStartAll()
        {
            await _currentRound.OnStart();
            _currentRound.Dispose();

            await OnCycleLevels();
        }
        private MiniGameScenarioBase GetScenarioByKey(string key)
        {
            // The dictionary indexer throws KeyNotFoundException when no scenario was added for
            // the key.
            return _scenariosByLevelAndRound[key];
        }

        private async Task OnCycleLevels()
        {
            // Only a round that leaves the response in the CLOSED state ends the loop; each pass
            // rereads level and round to choose the next scenario.
            while (CurrentResponse.bonusState != "CLOSED")
            {
                _currentRound = GetScenarioByKey(_roundKeyProvider.GetRoundKey(CurrentResponse.bonusLevel, CurrentResponse.bonusRound));

                await _currentRound.OnStartPreload();
                await _currentRound.OnStart();
                _currentRound.Dispose();
            }
        }
    }
}
