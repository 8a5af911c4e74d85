/*
 * Triggers the after-install coupon through the coupon service and finishes when that call
 * completes.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.CouponService;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class CouponAfterInstallExtender : TaskResultNodeBase
    {
        private readonly CouponService _couponService;

        public CouponAfterInstallExtender(CouponService couponService)
        {
            _couponService = couponService;
        }

        public override async Task Execute()
        {
            await _couponService.TriggerCouponAfterInstall();
        }
    }
}
