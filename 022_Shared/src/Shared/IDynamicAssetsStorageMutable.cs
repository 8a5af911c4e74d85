/*
 * Mutable dictionaries of extra assets and reel icons keyed by string, for code that fills
 * storage.
 */
using System.Collections.Generic;
using Evtero.Sprite;
namespace BRITEVEX.FeatureMachineCommon.Common.Storage {
    public interface IDynamicAssetsStorageMutable {
        Dictionary<string, SpriteFrameSheet> ExtraAssets { get; }
        Dictionary<string, SpriteFrameSheet> ReelIconsMutable { get; }
    }
}
