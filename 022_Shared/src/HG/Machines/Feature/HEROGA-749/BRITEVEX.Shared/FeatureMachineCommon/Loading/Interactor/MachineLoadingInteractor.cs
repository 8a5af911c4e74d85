/*
 * Runs the two loading stages for a machine: static assets requested by machine tag, then the game
 * state together with the dynamic assets it needs. LoadDynamicAssetsAndState fetches the state,
 * builds keys from the reel icons, the generic coin prize icon, their win-icon variants and every
 * info page, loads them in one call, and passes the result to the state manager.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using BRITEVEX.FeatureMachineCommon.Common.Interactor;
using BRITEVEX.FeatureMachineCommon.Common.Service.Services;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.FeatureMachineCommon.Loading.Interactor
{
    public class MachineLoadingInteractor : IMachineLoadingInteractor
    {
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IMachineService _machineService;
        private readonly IMachineDynamicAssetsLoader _dynamicAssetsLoader;
        private readonly IMachineStateManager _stateManager;
        private readonly IMachineConfig _config;

        public MachineLoadingInteractor(IRemoteAssetsHandler assetsHandler,
            IMachineService machineService,
            IMachineDynamicAssetsLoader dynamicAssetsLoader,
            IMachineStateManager stateManager,
            IMachineConfig config)
        {
            _assetsHandler = assetsHandler;
            _machineService = machineService;
            _dynamicAssetsLoader = dynamicAssetsLoader;
            _stateManager = stateManager;
            _config = config;
        }

        public Task<Unit> LoadStaticAssets(string machineTag, CancellationToken stopToken)
        {
            return _assetsHandler.RequestAndWait(machineTag, stopToken)
                .Then(x =>
                {
                    // A false result from the handler becomes a faulted task, so a failed static
                    // load does not complete as success.
                    if (!x)
                    {
                        throw new Exception("Assets didn't load");
                    }

                    return Unit.Nothing;
                }, stopToken);
        }

        public Task<Unit> LoadDynamicAssetsAndState(CancellationToken stopToken)
        {
            return _machineService.GetState(stopToken)
                .Then(state => UpdateGameState(state, stopToken), stopToken);
        }

        private Task<Unit> UpdateGameState(GameStateModel state, CancellationToken stopToken)
        {
            if (state == null)
            {
                throw new ArgumentNullException("GameStateModel is null");
            }
            string[] prizeIconNames = new[] {_config.GenericCoinPrizeIconName};
            // Distinct applies to the reel icons only; the coin prize icon is appended afterwards.
            string[] reelIconNames = state.Machine.Reels
                .SelectMany(reel => reel.Icons)
                .Distinct()
                .Concat(prizeIconNames)
                .ToArray();

            // Each name yields two keys in order, itself and its win-icon name, e.g. [A, B]
            // becomes [A, fmt(A), B, fmt(B)].
            string[] reelAssetKeys = GetIconsAssetKeys(reelIconNames);
            string[] infoPageAssetKeys = GetInfoPagesAssetKeys();

            return _dynamicAssetsLoader
                .LoadDynamicAssets(
                    reelAssetKeys.Concat(infoPageAssetKeys).ToArray(),
                    stopToken)
                .Then(assets => { _stateManager.UpdateState(state, assets, reelIconNames); }, stopToken);
        }

        private string[] GetIconsAssetKeys(string[] reelAssetKeys)
        {
            var keys = new string[reelAssetKeys.Length * 2];
            for (int i = 0; i < reelAssetKeys.Length; ++i)
            {
                keys[i * 2] = reelAssetKeys[i];
                keys[i * 2 + 1] = string.Format(_config.WinIconAssetNameFormat, reelAssetKeys[i]);
            }

            return keys;
        }

        private string[] GetInfoPagesAssetKeys()
        {
            // Keys cover pages 0 to InfoPageCount minus 1, e.g. a count of 3 gives pages 0, 1 and
            // 2, and a count of 0 gives none.
            var keys = new string[_config.InfoPageCount];
            for (int i = 0; i < _config.InfoPageCount; ++i)
            {
                keys[i] = string.Format(_config.InfoPageAssetNameFormat, i);
            }

            return keys;
        }
    }
}
