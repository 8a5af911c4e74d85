/*
 * Updates the loyalty service with the argument false and the feature provider. Once that update
 * finishes, it stores the service under "ILoyaltyService", where SyncPushServiceExtender reads it.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Load.Names;
using SM.Segmentation.API;
using BRITEVEX.Trs.API.Contracts.Service;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class UpdateLoyaltyExtender : TaskResultNodeBase
    {
        private readonly ILoyaltyService _loyaltyService;
        private readonly IFeatureProvider _featureProvider;
        
        public UpdateLoyaltyExtender(ILoyaltyService loyaltyService, IFeatureProvider featureProvider)
        {
            _loyaltyService = loyaltyService;
            _featureProvider = featureProvider;
        }

        public override async Task Execute()
        {
            await _loyaltyService.Update(false, _featureProvider);
            // The service is stored only after Update succeeds. If Update throws, the named result
            // is never set.
            SetResult("ILoyaltyService", _loyaltyService);
        }
    }
}
