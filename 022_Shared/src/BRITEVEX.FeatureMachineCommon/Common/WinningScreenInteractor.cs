/*
 * Supplies what the winning screen shows: the current real balance, the prizes recorded in the
 * session stats storage, and icons looked up by image name in the dynamic assets storage.
 * RefreshBoosters reads the same prize list. It asks the boosters service to reload active
 * boosters only when a booster prize was won, so the session prizes must be recorded before it is
 * called.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Sprite;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Storage;
using System.Threading.Tasks;
using SYDENOR.Common.Model;

namespace BRITEVEX.FeatureMachineCommon.WinningScreen.Interactor
{
    public class MachineWinningScreenInteractor : IMachineWinningScreenInteractor
    {
        private readonly IDynamicAssetsStorage _assetsStorage;
        private readonly ISessionStatsStorage _sessionStatsStorage;
        private readonly IBalance _balance;
        private readonly IBoostersService _boostersService;

        public MachineWinningScreenInteractor(IDynamicAssetsStorage assetsStorage, 
            ISessionStatsStorage sessionStatsStorage, IBalance balance, IBoostersService boostersService)
        {
            _assetsStorage = assetsStorage;
            _sessionStatsStorage = sessionStatsStorage;
            _balance = balance;
            _boostersService = boostersService;
        }

        public double RealBalance => _balance.RealBalance;

        public IEnumerable<PrizeModel> GetWonItems()
        {
            return _sessionStatsStorage.Prizes;
        }

        public SpriteFrameSheet GetSprite(string imageName)
        {
            return _assetsStorage.GetIcon(imageName);
        }

        /// <summary>
        /// Returns the service call's task when a booster prize is present and an already-completed
        /// task otherwise, so callers can await the result in both cases.
        /// </summary>
        public Task RefreshBoosters()
        {
            if (BoostersWon())
                return GetActiveBoosters();

            return Task.CompletedTask;
        }

        /// <summary>
        /// True if any prize's SkuId is StarDice, MegaBonanza or LevelBoom; an empty prize list
        /// gives false.
        /// </summary>
        private bool BoostersWon()
        {
            return _sessionStatsStorage.Prizes.Any(p =>
                p.SkuId == SkuId.StarDice ||
                p.SkuId == SkuId.MegaBonanza ||
                p.SkuId == SkuId.LevelBoom);
        }

        private async Task GetActiveBoosters()
        {
            await _boostersService.GetActiveBoosters(false);
        }
    }
}
