/*
 * Cancellable async state fetch and spin that return models, whereas the raw machine API returns
 * DTOs.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Services
{
    public interface IMachineService
    {
        Task<GameStateModel> GetState(CancellationToken ct);
        Task<SpinResultModel> Spin(CancellationToken ct);
    }
}
