/*
 * A win-line id and its grid cells in config order; the list is empty when the id has no
 * configured coordinates.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    public class WinLineModel
    {
        public readonly int WinLineId;
        public readonly List<ReelResultModel> ReelResultModels;

        public WinLineModel(int winLineId, List<ReelResultModel> reelResultModels)
        {
            WinLineId = winLineId;
            ReelResultModels = reelResultModels;
        }
    }
}
