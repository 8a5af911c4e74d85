/*
 * Updates a dynamic asset storage from a string-keyed map of sprite streams together with a
 * sequence of reel asset names.
 */
using System.Collections.Generic;
using System.IO;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor
{
    public interface IDynamicAssetsStorageMutator
    {
        void UpdateStorage(
            Dictionary<string, Stream> assetsSprites,
            IEnumerable<string> reelAssetNames);
    }
}
