namespace BRITEVEX.Shared.API.Model.CouponService
{
}

namespace BRITEVEX.Shared.Common.Model.CouponService
{
}
