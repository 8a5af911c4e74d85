/*
 * Marks inner-circle machines in the session's game list. When the inner circle is available, it
 * loads the "machinesIndication" asset under key "gameManiaInnerCircleConfig" through the cached
 * asset service and passes its machine ids to UpdatePRASGameMania.
 */
using System.Threading;
using System.Threading.Tasks;
using Linq.Extras;
using BRITEVEX.Shared.Common.Model;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.DynamicAssets.API;
using SM.StaticAssetsLoadingSettings;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class PRASGameManiaMachinesExtender : TaskResultNodeBase
    {
        private const string AssetKey = "gameManiaInnerCircleConfig";
        private const string AssetName = "machinesIndication";
        
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;
        private readonly GameSession _gameSession;
        private readonly IDynamicAssetsService _assetsService;

        public PRASGameManiaMachinesExtender(IInnerCircleAvailableSettings innerCircleAvailableSettings, GameSession gameSession, IDynamicAssetsService assetsService)
        {
            _innerCircleAvailableSettings = innerCircleAvailableSettings;
            _gameSession = gameSession;
            _assetsService = assetsService;
        }

        public override async Task Execute()
        {
            await SetupPRASGameManiaMachines();
        }

        private async Task SetupPRASGameManiaMachines()
        {
            // When the inner circle is unavailable, no asset request is made at all.
            if (_innerCircleAvailableSettings.IsAvailable == false) 
                return;
            
            // CancellationToken.None: the load flow cannot cancel this request.
            var gameIconPrasInfo = await _assetsService.GetAssetWithCache<GameIconPRASInfoDto>(new []{AssetKey}, AssetName, CancellationToken.None);
            // A null asset, or a null or empty id array, leaves the game list unchanged.
            if (gameIconPrasInfo != null && !gameIconPrasInfo.innerCircleMachineIds.IsNullOrEmpty())
            {
                _gameSession.Games.UpdatePRASGameMania(gameIconPrasInfo.innerCircleMachineIds);
            }
        }        
    }
}
