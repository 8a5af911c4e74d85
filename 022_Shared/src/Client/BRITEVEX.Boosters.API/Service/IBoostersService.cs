/*
 * Booster service contract holding two repositories, current and possible boosters, with flags for
 * specific active boosters and the star dice expiry time. Purchase results are added directly,
 * expired boosters are shown under a controller, and active or possible boosters are reloaded
 * asynchronously.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Boosters.API.Repository;

namespace BRITEVEX.Boosters.API.Service
{
    public interface IBoostersService
    {
        bool IsDiceBoosterPossible { get; }
        
        IBoostersRepository Boosters { get; }
        
        IBoostersRepository PossibleBoosters { get; }
        
        bool IsLevelBoomActive { get; }
        
        bool IsBonanzaActive { get; }
        
        bool IsStarDiceActive { get; }
        
        DateTime StarDiceExpireTime { get; }
        
        void AddBooster(BuyBoostersResultBase result);
        
        Task ShowExpired(ControllerBase controller);
        
        Task ShowExpired(ControllerBase controller, BoosterType booster);
        
        /// <summary>
        /// One overload takes a flag for updating expired entries, defaulting to false; the other
        /// takes a cancellation token instead.
        /// </summary>
        Task GetActiveBoosters(bool needUpdateExpired = false);

        Task GetActiveBoosters(CancellationToken cancellationToken);
        
        Task RefreshPossibleBoosters();
    }
}
