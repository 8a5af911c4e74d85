/*
 * Keeps the latest machine, user, reel-result, win-line and prize models in separately settable
 * properties. Each update replaces the stored reference without copying, and nothing ties the
 * updates together. A caller storing a spin must call every relevant update to keep the properties
 * consistent. Each property reads null until its first update.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;

namespace BRITEVEX.FeatureMachineCommon.Common.Storage
{
    public class GameStateStorage : IGameStateStorageMutable, IGameStateStorage
    {
        /// <inheritdoc cref="IGameStateStorage.MachineState"/>
        public MachineModel MachineState { get; private set; }

        /// <inheritdoc cref="IGameStateStorage.UserState"/>
        public UserModel UserState { get; private set; }

        /// <inheritdoc cref="IGameStateStorage.ReelResults"/>
        public IReadOnlyList<ReelResultModel> ReelResults { get; private set; }
        /// <summary>
        /// WinLineModels and Prizes come from the same spin result as ReelResults; updating one
        /// without the others leaves them describing different spins.
        /// </summary>
        public IReadOnlyList<WinLineModel> WinLineModels { get; private set; }
        public IReadOnlyList<PrizeModel> Prizes { get; private set; }

        /// <inheritdoc cref="IGameStateStorageMutable.UpdateMachineState"/>
        public void UpdateMachineState(MachineModel machineModel)
        {
            MachineState = machineModel;
        }

        /// <inheritdoc cref="IGameStateStorageMutable.UpdateUserState"/>
        public void UpdateUserState(UserModel userModel)
        {
            UserState = userModel;
        }

        public void UpdateWinLineModels(IReadOnlyList<WinLineModel> winLineModels)
        {
            WinLineModels = winLineModels;
        }

        public void UpdateReelResult(IReadOnlyList<ReelResultModel> reelResultModels)
        {
            ReelResults = reelResultModels;
        }

        public void UpdatePrizeResult(IReadOnlyList<PrizeModel> prizeModels)
        {
            Prizes = prizeModels;
        }
    }
}
