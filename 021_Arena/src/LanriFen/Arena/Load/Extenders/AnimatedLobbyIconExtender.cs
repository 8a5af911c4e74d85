/*
 * Loads the animated lobby icon list from a cached dynamic asset and hands it to the session's
 * games collection. If the asset yields no object or no machine list, it logs this and the games
 * are left as they were. Execute is the only entry point and just awaits the update.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Games.API.Service;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class AnimatedLobbyIconExtender : TaskResultNodeBase
    {
        private readonly GameSession _gameSession;
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private const string AssetKey = "animatedMachineLobbyIcons";
        private const string AssetName = "animatedMachineLobbyIcons";

        public AnimatedLobbyIconExtender(GameSession gameSession,
            IDynamicAssetsService dynamicAssetsService)
        {
            _gameSession = gameSession;
            _dynamicAssetsService = dynamicAssetsService;
        }

        private async Task UpdateAnimatedLobbyIconMachine()
        {
            // The typed overload reads the asset as an AnimatedLobbyIconMachineDto, using the same
            // string as both key and name.
            var animatedLobbyIconMachineDto =
                await _dynamicAssetsService.GetObjectAssetWithCache<AnimatedLobbyIconMachineDto>(
                    AssetKey,
                    AssetName);

            // The null-conditional covers both a missing DTO and a DTO whose list is null, so
            // either one ends the update early.
            if (animatedLobbyIconMachineDto?.animatedLobbyIconMachines == null)
            {
                Log.Info(LogCategory.Machine,
                    $"Parse error or no machine ids are present for asset name '{AssetName}'." +
                    $" Json config is null. Icon lobby animation will not be updated on '{AssetName}'");
                return;
            }

            // Reached only with a non-null list, so the games collection never gets null from
            // here.
            _gameSession.Games.UpdateAnimatedLobbyIconMachine(animatedLobbyIconMachineDto
                .animatedLobbyIconMachines);
        }

        public override async Task Execute()
        {
            await UpdateAnimatedLobbyIconMachine();
        }
    }
}
