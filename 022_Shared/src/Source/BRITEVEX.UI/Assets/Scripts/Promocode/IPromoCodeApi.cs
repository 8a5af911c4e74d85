/*
 * Async contract that lists promo codes and activates one by its long id, returning the item.
 */
using BRITEVEX.PromoCodes.API.Dto;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.Model.Promocode
{
    public interface IPromoCodeApi
    {
        Task<PromoCodeResponse> GetPromoCodes();
        Task<PromoCodeItem> ActivatePromoCode(long id);
    }
}
