/*
 * Read-only map of reel icon sprite sheets, plus lookup of a single icon by asset name.
 */
using System.Collections.Generic;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Common.Storage {
    public interface IDynamicAssetsStorage {
        IReadOnlyDictionary<string, SpriteFrameSheet> ReelIcons { get; }
        SpriteFrameSheet GetIcon(string assetName);
    }
}
