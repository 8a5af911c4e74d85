/*
 * Applies a game state model to the game-state storage and, when asked, also stores the dynamic
 * assets that come with it. Every update writes the user and machine state. A spin result also
 * writes reels, prizes and win lines, and feeds the session statistics.
 */
using System;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Storage;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public class MachineStateManager : IMachineStateManager {
        private readonly IGameStateStorageMutable _gameStateStorage;
        private readonly IDynamicAssetsStorageMutator _dynamicAssetsStorageMutator;
        private readonly ISessionStatsStorageMutator _sessionStatsStorageMutator;

        public MachineStateManager(IGameStateStorageMutable gameStateStorage, IDynamicAssetsStorageMutator dynamicAssetsStorageMutator,
            ISessionStatsStorageMutator sessionStatsStorageMutator) {
            _gameStateStorage = gameStateStorage;
            _dynamicAssetsStorageMutator = dynamicAssetsStorageMutator;
            _sessionStatsStorageMutator = sessionStatsStorageMutator;
        }

        /// <summary>
        /// State is applied first, so a null assets dictionary throws only after storage already
        /// holds the new state. reelIconNames decides which assets become reel icons.
        /// </summary>
        public void UpdateState(GameStateModel state, System.Collections.Generic.Dictionary<string, System.IO.Stream> assets, string[] reelIconNames) {
            UpdateState(state);
            if (assets == null) {
                throw new Exception("Machine dynamic assets wasn't load");
            }

            _dynamicAssetsStorageMutator.UpdateStorage(assets, reelIconNames);
        }

        public void UpdateState(GameStateModel state) {
            // A null state throws before any storage is touched.
            if (state == null) {
                throw new ArgumentNullException("GameStateModel is null");
            }

            UpdateGameState(state);
        }

        private void UpdateGameState(GameStateModel state) {
            _gameStateStorage.UpdateUserState(state.User);
            _gameStateStorage.UpdateMachineState(state.Machine);

            // Other state models stop after the user and machine updates; only a SpinResultModel
            // reaches the reel, prize, win-line and session-stat updates.
            var spinResult = state as SpinResultModel;
            if (spinResult != null) {
                _gameStateStorage.UpdateReelResult(spinResult.ReelResults);
                _gameStateStorage.UpdatePrizeResult(spinResult.Prizes);
                _gameStateStorage.UpdateWinLineModels(spinResult.WinLinesModels);

                _sessionStatsStorageMutator.AddSpinResult(spinResult);
            }
        }
    }
}
