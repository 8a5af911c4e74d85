using System;
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    /// <summary>
    /// Immutable model describing the state of feature machine.
    /// </summary>
    public class MachineModel
    {
        public readonly IReadOnlyList<ReelModel> Reels;
        public Int32 MultiSpinLimit { get; }

        public MachineModel(IReadOnlyList<ReelModel> reels, Int32 multiSpinLimit)
        {
            Reels = reels;
            MultiSpinLimit = multiSpinLimit;
        }
    }
}
