/*
 * Generic cancellable loader that returns assets of a reference type T keyed by string.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Services {
    public interface IMachineDynamicAssetsService {
        Task<Dictionary<string, T>> LoadDynamicAssets<T>(IEnumerable<string> assetNames, CancellationToken ct) where T : class;
    }
}
