/*
 * Promo code service: refreshes the list, lists and activates codes, and exposes the active code
 * for coins, piggy and gems, each with a matching IsAny flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.PromoCodes.API.Model;

namespace BRITEVEX.Shared.PromoCode
{
    public interface IPromoCodeService
    {
        /// <summary>
        /// The response parameter defaults to null, so a plain RefreshPromoCodes() call passes no
        /// response.
        /// </summary>
        Task RefreshPromoCodes(PromoCodeResponse promoCodeResponse = null);
        List<PromoCodeModel> GetAvailablePromoCodes();
        Task<PromoCodeModel> ActivatePromoCode(long promoCodeId);
        PromoCodeModel ActiveCoinsPromoCode { get; }
        PromoCodeModel ActivePiggyPromoCode { get; }
        PromoCodeModel ActiveGemsPromoCode { get; }

        bool IsAnyActiveCoinsPromocode { get; }
        bool IsAnyActivePiggyPromoCode { get; }
        bool IsAnyActiveGemsPromoCode { get; }
    }
}
