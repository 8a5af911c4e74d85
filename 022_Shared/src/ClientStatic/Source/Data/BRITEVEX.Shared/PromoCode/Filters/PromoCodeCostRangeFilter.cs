/*
 * Keeps only the promo codes whose cost range covers at least one known payment option cost. Costs
 * are pushed in through UpdatePaymentOptionCosts and are kept until the next call replaces them.
 * Until that first call the array is empty, so only codes with both bounds at zero pass. Filter
 * builds and returns a new list and leaves the input list unchanged.
 */
using System.Collections.Generic;
using BRITEVEX.PromoCodes.API.Model;

namespace BRITEVEX.Shared.PromoCode.Filters
{
    public class PromoCodeCostRangeFilter
    {
        private double[] _paymentOptionsCosts = new double[0]; 
        
        public List<PromoCodeModel> Filter(List<PromoCodeModel> promoCodeModels)
        {
            List<PromoCodeModel> filteredPromoCodes = new List<PromoCodeModel>();
            
            var promoCodes = promoCodeModels.ToArray();
            
            for (int i = 0, count = promoCodes.Length; i < count; i++)
            {
                PromoCodeModel promoCodeModel = promoCodes[i];

                if (PromoCodeMatchesPrices(promoCodeModel))
                {
                    filteredPromoCodes.Add(promoCodeModel);
                }
            }

            return filteredPromoCodes;
        }

        private bool PromoCodeMatchesPrices(PromoCodeModel promoCodeModel)
        {
            // Both bounds at zero means the code has no cost restriction, so it passes whatever
            // the costs are.
            if (promoCodeModel.FromCost == 0 && promoCodeModel.ToCost == 0)
            {
                return true;
            }
            
            foreach (var paymentOptionCost in _paymentOptionsCosts)
            {
                // The check is inclusive at both ends: a range of 5 to 10 matches a cost of 10 but
                // not 10.5.
                if (promoCodeModel.FromCost <= paymentOptionCost && promoCodeModel.ToCost >= paymentOptionCost)
                {
                    return true;
                }
            }

            return false;
        }

        public void UpdatePaymentOptionCosts(double[] paymentPageData)
        {
            // Replaces the whole previous set of costs with this array.
            _paymentOptionsCosts = paymentPageData;
        }
    }
}
