// Namespaces of the coupon service that a first-commit file (021's LoadController) imports from another version
// although nothing it uses comes from them (it names BRITEVEX.Shared.CouponService.CouponService in full): declared
// so those imports stay valid.
namespace BRITEVEX.Shared.API.Model.CouponService
{
}

namespace BRITEVEX.Shared.Common.Model.CouponService
{
}
