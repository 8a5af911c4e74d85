/*
 * Carries the controller and the promo code for a redeem request.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.PromoCodes.API.Model.Param
{
    public class RedeemPromoCodeParam
    {
        public ControllerBase Controller;
        public PromoCodeModel PromoCode;
    }
}
