/*
 * Holds the client's promo code list and the active code for each reward type, and fetches and
 * activates codes through the API. RefreshPromoCodes starts reloading payment option costs and
 * fetches codes if none were passed in. It then waits for the costs, rebuilds the list, and picks
 * for Coins, Piggy and Gems the first active code that passes the cost filter. ActivatePromoCode
 * records the code the API returns as active, or drops the code from the list when nothing comes
 * back. Cost updates from the monitor also refresh the filter until Dispose unsubscribes.
 */
using Core.Utils;
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.PromoCodes.API.Model;
using BRITEVEX.Shared.API.Model.Promocode;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.PromoCode.Filters;
using BRITEVEX.Shared.Payments.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.PromoCode
{
    public class PromoCodeService : IPromoCodeService, IDisposable
    {
        private readonly IPromoCodeApi _promoCodeApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly PromoCodeModelBuilder _promoCodeModelBuilder;
        private readonly PromoCodeCostRangeFilter _costRangeFilter;
        private readonly ICoinsCostsMonitor _coinsCostsMonitor;
        
        /// <summary>
        /// Holds every built model without filtering; the cost filter is applied on each read
        /// through GetAvailablePromoCodes.
        /// </summary>
        private List<PromoCodeModel> PromoCodes { get; set; }
        public PromoCodeModel ActiveCoinsPromoCode { get; private set; } = PromoCodeModel.Empty;
        public PromoCodeModel ActivePiggyPromoCode { get; private set; } = PromoCodeModel.Empty;
        public PromoCodeModel ActiveGemsPromoCode { get; private set; } = PromoCodeModel.Empty;
        /// <summary>
        /// Empty means there is no active code, so these flags stay false until a refresh or an
        /// activation stores a real model.
        /// </summary>
        public bool IsAnyActiveCoinsPromocode => ActiveCoinsPromoCode != PromoCodeModel.Empty;
        public bool IsAnyActivePiggyPromoCode => ActivePiggyPromoCode != PromoCodeModel.Empty;
        public bool IsAnyActiveGemsPromoCode => ActiveGemsPromoCode != PromoCodeModel.Empty;

        public PromoCodeService(IPromoCodeApi promoCodeApi, ExecutionStrategies executionStrategies,
            PromoCodeModelBuilder promoCodeModelBuilder, ICoinsCostsMonitor coinsCostsMonitor)
        {
            _promoCodeApi = promoCodeApi;
            _executionStrategies = executionStrategies;
            _promoCodeModelBuilder = promoCodeModelBuilder;
            _coinsCostsMonitor = coinsCostsMonitor;
            
            _costRangeFilter = new PromoCodeCostRangeFilter();
            PromoCodes = new List<PromoCodeModel>();

            _coinsCostsMonitor.Updated += HandlePaymentPageDataUpdated;
        }

        public async Task RefreshPromoCodes(PromoCodeResponse promoCodeResponse = null)
        {
            // Started before the fetch so the two run together, and awaited before the models are
            // built so that filtering uses the latest costs.
            var updateFilterDataTcs = UpdatePaymentOptionCosts();
            
            if (promoCodeResponse == null)
            {
                // On a recoverable exception the strategy returns a new PromoCodeResponse instead
                // of throwing.
                promoCodeResponse = await Exec.AsyncBlock(() => _promoCodeApi.GetPromoCodes())
                    .With(func => _executionStrategies.ReturnOnRecoverableException(func, new PromoCodeResponse()))
                    .Build();
            }
            
            await updateFilterDataTcs;

            PromoCodeModel[] newPromoCodeModels = _promoCodeModelBuilder.GetPromoCodeModels(promoCodeResponse);
            PromoCodes = new List<PromoCodeModel>(newPromoCodeModels);

            // Active codes are taken from the filtered list. A code with range 5 to 10, with costs
            // of 2 and 20, is filtered out, so it is not reported as active even if its state is
            // Active.
            List<PromoCodeModel> availablePromoCodes = GetAvailablePromoCodes();
            ActiveCoinsPromoCode = GetActivePromocodeByRewardType(availablePromoCodes, RewardType.Coins);
            ActivePiggyPromoCode = GetActivePromocodeByRewardType(availablePromoCodes, RewardType.Piggy);
            ActiveGemsPromoCode = GetActivePromocodeByRewardType(availablePromoCodes, RewardType.Gems);
        }

        public async Task<PromoCodeModel> ActivatePromoCode(long promoCodeId)
        {
            PromoCodeModel result = PromoCodeModel.Empty;
            
            // A recoverable error gives null here, which is handled the same as the API returning
            // no item. ConfigureAwait(false) lets the rest of the method run off the original
            // context.
            PromoCodeItem newPromoCodeData = await Exec.AsyncBlock(() => _promoCodeApi.ActivatePromoCode(promoCodeId))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build().ConfigureAwait(false);
            
            if (newPromoCodeData != null)
            {
                PromoCodeModel activePromoCodeModel =
                    _promoCodeModelBuilder.GetPromoCodeModel(newPromoCodeData, PromoCodeState.Active);
                if (activePromoCodeModel != PromoCodeModel.Empty)
                {
                    SetActivePromoCode(activePromoCodeModel);
                    result = activePromoCodeModel;
                }
            }
            else
            {
                // A null reply removes the code from the local list, but the active code
                // properties are not recalculated.
                RemovePromoCode(promoCodeId);
            }

            return result;
        }

        private void SetActivePromoCode(PromoCodeModel activePromoCodeModel)
        {
            // Reward types other than these three are not stored as active, though the model is
            // still returned.
            if (activePromoCodeModel.RewardType == RewardType.Coins)
            {
                ActiveCoinsPromoCode = activePromoCodeModel;
            }
            else if (activePromoCodeModel.RewardType == RewardType.Piggy)
            {
                ActivePiggyPromoCode = activePromoCodeModel;
            }
            else if (activePromoCodeModel.RewardType == RewardType.Gems)
            {
                ActiveGemsPromoCode = activePromoCodeModel;
            }
        }

        public List<PromoCodeModel> GetAvailablePromoCodes()
        {
            return _costRangeFilter.Filter(PromoCodes);
        }

        private void RemovePromoCode(long id)
        {
            PromoCodeModel promoCodeToRemove = PromoCodes.FirstOrDefault(p => p.Id == id);
            // Only the first code with a matching id is removed; if none matches, nothing changes.
            if (promoCodeToRemove != null)
            {
                PromoCodes.Remove(promoCodeToRemove);
            }
        }
        
        /// <summary>
        /// Declared async void so it can serve as an event handler; there is no task through which
        /// the monitor could observe an exception.
        /// </summary>
        private async void HandlePaymentPageDataUpdated()
        {
            await UpdatePaymentOptionCosts();
        }

        private async Task UpdatePaymentOptionCosts()
        {
            double[] costs = await _coinsCostsMonitor.GetCoinsCosts();
            // A null or empty result keeps the previous costs, so a failed fetch does not clear
            // the filter.
            if (costs == null || costs.Length == 0)
            {
                return;
            }
            
            _costRangeFilter.UpdatePaymentOptionCosts(costs);
        }

        private PromoCodeModel GetActivePromocodeByRewardType(List<PromoCodeModel> availablePromoCodes, RewardType rewardType)
        {
            // When several active codes share a reward type, the first one in list order wins;
            // when none match, Empty is returned.
            return availablePromoCodes.FirstOrDefault(p => p.RewardType == rewardType && p.State == PromoCodeState.Active) ??
                   PromoCodeModel.Empty;
        }

        public void Dispose()
        {
            _coinsCostsMonitor.Updated -= HandlePaymentPageDataUpdated;
        }
    }
}
