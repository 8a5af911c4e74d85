/*
 * Loads dynamic assets for the given reel icon names as streams keyed by string, with
 * cancellation.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public interface IMachineDynamicAssetsLoader {
        Task<Dictionary<string, Stream>> LoadDynamicAssets(IEnumerable<string> reelIconNames, CancellationToken stopToken);
    }
}
