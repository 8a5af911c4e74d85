/*
 * Read-only snapshot of machine, user, reel results, win lines and prizes. Writes go through the
 * mutable interface that extends this one.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Storage {
    public interface IGameStateStorage {
        MachineModel MachineState { get; }
        UserModel UserState { get; }
        IReadOnlyList<ReelResultModel> ReelResults { get; }
        IReadOnlyList<WinLineModel> WinLineModels { get; }        
        IReadOnlyList<PrizeModel> Prizes { get; }
    }                             
}
