/*
 * Loads static assets for a machine tag, and separately loads dynamic assets with state; both
 * calls can be cancelled and return Unit.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero;
namespace BRITEVEX.FeatureMachineCommon.Loading.Interactor {
    public interface IMachineLoadingInteractor {
        Task<Unit> LoadStaticAssets(string machineTag, CancellationToken stopToken);
        Task<Unit> LoadDynamicAssetsAndState(CancellationToken stopToken);
    }
}
