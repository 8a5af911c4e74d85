/*
 * Read-only lists of prizes, reel results and win lines for machine animations.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;

namespace BRITEVEX.FeatureMachineCommon.Game.Interactor {
    public interface IMachineAnimationInteractor {
        IReadOnlyList<PrizeModel> GetWin();
        IReadOnlyList<ReelResultModel> GetReelResult();
        IReadOnlyList<WinLineModel> GetWinLineModels();
    }
}
