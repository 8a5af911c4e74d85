/*
 * An IPromoCodeService that holds no promo codes. Every active code is PromoCodeModel.Empty and
 * every active flag is false. Refresh completes at once without fetching anything, and activation
 * returns Empty. PromoCodes and GetAvailablePromoCodes return the same list instance, so anything
 * a caller adds to it shows up through both.
 */
using Core.Utils;
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.PromoCodes.API.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.PromoCode
{
    public class PromoCodeServiceStub : IPromoCodeService
    {
        private readonly List<PromoCodeModel> _promoCodes = new List<PromoCodeModel>(0);
        public List<PromoCodeModel> PromoCodes => _promoCodes;
        public PromoCodeModel ActiveCoinsPromoCode => PromoCodeModel.Empty;
        public PromoCodeModel ActivePiggyPromoCode => PromoCodeModel.Empty;
        public PromoCodeModel ActiveGemsPromoCode => PromoCodeModel.Empty;
        public bool IsAnyActiveCoinsPromocode => false;
        public bool IsAnyActivePiggyPromoCode => false;
        public bool IsAnyActiveGemsPromoCode => false;        

        public Task RefreshPromoCodes(PromoCodeResponse promoCodeResponse = null)
        {
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// The id is ignored and no request is made.
        /// </summary>
        public Task<PromoCodeModel> ActivatePromoCode(long promoCodeId)
        {
            return Task.FromResult(PromoCodeModel.Empty);
        }

        public List<PromoCodeModel> GetAvailablePromoCodes()
        {
            return _promoCodes;
        }
    }
}
