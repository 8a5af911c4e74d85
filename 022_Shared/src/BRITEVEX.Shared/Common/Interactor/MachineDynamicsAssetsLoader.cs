/*
 * Loads named dynamic assets as raw streams by delegating to the dynamic-assets service, and
 * defines a value type for a reel-and-line position.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.FeatureMachineCommon.Common.Service.Services;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    /// <summary>
    /// Plain value pair that locates a cell by reel index and line index.
    /// </summary>
    public struct ReelPosition {
        public int ReelIndex;
        public int LineIndex;

        public ReelPosition(int reelIndex, int lineIndex) {
            ReelIndex = reelIndex;
            LineIndex = lineIndex;
        }
    }

    public class MachineDynamicAssetsLoader : IMachineDynamicAssetsLoader {
        private readonly IMachineDynamicAssetsService _dynamicAssetsService;

        public MachineDynamicAssetsLoader(IMachineDynamicAssetsService dynamicAssetsService) {
            _dynamicAssetsService = dynamicAssetsService;
        }

        /// <summary>
        /// Passes the names and the stop token straight through, asking the service for a
        /// dictionary of Stream values.
        /// </summary>
        public Task<Dictionary<string, Stream>> LoadDynamicAssets(IEnumerable<string> assetNames, CancellationToken stopToken) {
            return _dynamicAssetsService.LoadDynamicAssets<Stream>(assetNames, stopToken);
        }
    }
}
