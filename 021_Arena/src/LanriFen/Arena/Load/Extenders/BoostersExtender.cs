/*
 * Loads the active and possible boosters, then publishes the boosters service under the
 * "IBoostersService" result key, where GetBonusModelExtender reads it.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Boosters.API.Service;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class BoostersExtender : TaskResultNodeBase
    {
        private readonly IBoostersService _boostersService;

        public BoostersExtender(IBoostersService boostersService)
        {
            _boostersService = boostersService;
        }

        public override async Task Execute()
        {
            // Both loads are awaited before SetResult, so later steps get a service that has
            // already been refreshed.
            await _boostersService.GetActiveBoosters(true);
            await _boostersService.RefreshPossibleBoosters();

            SetResult("IBoostersService", _boostersService);
        }
    }
}
