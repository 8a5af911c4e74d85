/*
 * Turns loaded asset streams into sprite frame sheets and stores each in the dynamic-assets
 * storage, either as a reel icon or as an extra asset. A name already present in either dictionary
 * is skipped without creating a sprite, so the first sprite stored under a name is kept.
 */
using System.Collections.Generic;
using System.IO;
using BRITEVEX.FeatureMachineCommon.Bootstrap.Factories;
using XLog;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public class DynamicAssetsStorageMutator : IDynamicAssetsStorageMutator {
        private static readonly Logger Log = LogManager.Default.GetLogger("DynamicAssetsStorageMutator");
        private readonly ISpriteFrameSheetFactory _spriteFactory;
        private readonly Storage.IDynamicAssetsStorageMutable _assetsStorage;

        public DynamicAssetsStorageMutator(ISpriteFrameSheetFactory spriteFactory, Storage.IDynamicAssetsStorageMutable assetsStorage) {
            _spriteFactory = spriteFactory;
            _assetsStorage = assetsStorage;
        }

        public void UpdateStorage(Dictionary<string, Stream> assetStreams, IEnumerable<string> reelAssetNames) {
            // The names are materialised once so that the Contains check for each asset does not
            // re-enumerate the source; an array is used as it is.
            var reelNamesArray = reelAssetNames as string[] ?? System.Linq.Enumerable.ToArray(reelAssetNames);
            foreach (var assetsStream in assetStreams) {
                var spriteName = assetsStream.Key;
                if (_assetsStorage.ExtraAssets.ContainsKey(spriteName) || _assetsStorage.ReelIconsMutable.ContainsKey(spriteName)) {
                    continue;
                }

                var sprite = _spriteFactory.Create(assetsStream.Value);
                // Example: streams A and B with reel names [A] put A in ReelIconsMutable and B in
                // ExtraAssets.
                if (System.Linq.Enumerable.Contains(reelNamesArray, assetsStream.Key)) {
                    _assetsStorage.ReelIconsMutable[assetsStream.Key] = sprite;
                } else {
                    _assetsStorage.ExtraAssets[assetsStream.Key] = sprite;
                }
            }
        }
    }
}
