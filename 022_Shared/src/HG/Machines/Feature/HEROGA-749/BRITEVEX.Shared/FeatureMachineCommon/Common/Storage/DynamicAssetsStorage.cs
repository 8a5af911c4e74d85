/*
 * Holds runtime-loaded sprite frame sheets in two name-keyed dictionaries, one for extra assets
 * and one for reel icons, and hands them out by name. Lookups check extra assets first, so a name
 * present in both resolves to the extra asset. Dispose releases every sheet that is not already
 * disposed and then empties both dictionaries, so the same storage can be filled again afterwards.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Common.Storage
{
    public class DynamicAssetsStorage : IDynamicAssetsStorage, IDynamicAssetsStorageMutable, IDisposable
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("DynamicAssetsStorage");

        public DynamicAssetsStorage()
        {
            ExtraAssets = new Dictionary<string, SpriteFrameSheet>();
            ReelIconsMutable = new Dictionary<string, SpriteFrameSheet>();
        }

        public Dictionary<string, SpriteFrameSheet> ExtraAssets { get; }
        public Dictionary<string, SpriteFrameSheet> ReelIconsMutable { get; }

        /// <summary>
        /// Read-only view over the same mutable dictionary rather than a separate copy, so entries
        /// added later through ReelIconsMutable are visible here too.
        /// </summary>
        public IReadOnlyDictionary<string, SpriteFrameSheet> ReelIcons => ReelIconsMutable;

        public SpriteFrameSheet GetIcon(string assetName)
        {
            SpriteFrameSheet sprite;
            // When both lookups miss, an error is logged and null is returned, so callers can test
            // for null to learn that an icon is not loaded.
            if (!ExtraAssets.TryGetValue(assetName, out sprite) &&
                !ReelIconsMutable.TryGetValue(assetName, out sprite))
            {
                Log.Error($"Icon asset {assetName} not found");
                return null;
            }

            return sprite;
        }

        public void Dispose()
        {
            DisposeSprites();
        }

        private void DisposeSprites()
        {
            DisposeSprites(ExtraAssets);
            DisposeSprites(ReelIconsMutable);
            
            // Clearing runs after disposal so that no disposed sheet stays reachable by name.
            ExtraAssets.Clear();
            ReelIconsMutable.Clear();
        }

        private void DisposeSprites(Dictionary<string, SpriteFrameSheet> spritesDic)
        {
            foreach (var kvp in spritesDic)
            {
                // Null entries and sheets already disposed elsewhere are skipped, so this pass
                // does not dispose a sheet a second time.
                if (kvp.Value != null &&
                    !kvp.Value.IsDisposed)
                {
                    kvp.Value.Dispose();
                }
            }
        }
    }
}
