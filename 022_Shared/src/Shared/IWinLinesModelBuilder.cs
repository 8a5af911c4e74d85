/*
 * Builds win line models from the prizes, the reel results and the machine's reels.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders {
    public interface IWinLinesModelBuilder {
        List<WinLineModel> Build(List<PrizeModel> prizes, List<ReelResultModel> reelResults, IReadOnlyList<ReelModel> machineModelReels);
    }
}
