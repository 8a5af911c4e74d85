/*
 * Extends the game state with one spin's prizes, per-reel results and derived win lines, so a spin
 * result can be used wherever a GameStateModel is expected.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    /// <summary>
    /// Immutable model describing the result of the spin.
    /// </summary>
    public class SpinResultModel : GameStateModel
    {
        public readonly IReadOnlyList<PrizeModel> Prizes;
        public readonly IReadOnlyList<ReelResultModel> ReelResults;
        /// <summary>
        /// Unlike its neighbours this is a mutable List, the same instance the win-line builder
        /// returned.
        /// </summary>
        public readonly List<WinLineModel> WinLinesModels;


        public SpinResultModel(IReadOnlyList<PrizeModel> prizes, IReadOnlyList<ReelResultModel> reelResults,
            MachineModel machineModel, UserModel user, List<WinLineModel> winLinesModels)
            : base(machineModel, user)
        {
            Prizes = prizes;
            ReelResults = reelResults;
            WinLinesModels = winLinesModels;
        }
    }
}
