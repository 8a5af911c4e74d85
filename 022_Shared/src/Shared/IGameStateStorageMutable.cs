/*
 * Extends the read-only game state storage with setters for machine, user, win lines, reel results
 * and prizes. One object can therefore serve both readers and writers, each through its own
 * interface.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Storage {
    public interface IGameStateStorageMutable : IGameStateStorage {
        void UpdateMachineState(MachineModel machineModel);
        void UpdateUserState(UserModel userModel);
        void UpdateWinLineModels(IReadOnlyList<WinLineModel> reelResultModels);
        void UpdateReelResult(IReadOnlyList<ReelResultModel> reelResultModels);
        void UpdatePrizeResult(IReadOnlyList<PrizeModel> prizeModels);
    }
}
