/*
 * Read-only pass-through that gives animation code the prizes, reel results and win lines
 * currently held in the game state storage, returning the storage's lists as they are with no
 * filtering of its own.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Storage;

namespace BRITEVEX.FeatureMachineCommon.Game.Interactor
{
    public class MachineAnimationInteractor : IMachineAnimationInteractor
    {
        private readonly IGameStateStorage _storage;

        public MachineAnimationInteractor(IGameStateStorage storage)
        {
            _storage = storage;
        }

        public IReadOnlyList<PrizeModel> GetWin()
        {
            return _storage.Prizes;
        }

        public IReadOnlyList<ReelResultModel> GetReelResult()
        {
            return _storage.ReelResults;
        }
        
        public IReadOnlyList<WinLineModel> GetWinLineModels()
        {
           return _storage.WinLineModels;
        }
    }
}
