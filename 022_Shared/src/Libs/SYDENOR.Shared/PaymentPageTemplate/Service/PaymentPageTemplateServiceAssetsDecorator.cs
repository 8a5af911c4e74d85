/*
 * Wraps the concrete page service and returns the same page model it loads, without changing it.
 * After each page load it checks whether any card in any card holder has a buy-button benefit with
 * the CocktailBonus SKU. If so, it asks the remote assets handler for each cocktail bonus asset
 * that is not already available. Every public method only picks the inner call and passes the
 * resulting task through that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using SYDENOR.Common.Utils;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace PaymentPageTemplate.Service
{
    public class PaymentPageTemplateServiceAssetsDecorator : IPaymentPageTemplateService
    {
        private readonly PaymentPageTemplateService _paymentPageTemplateService;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;

        /// <summary>
        /// Asset names that must be present before a cocktail bonus can be shown; only the ones not
        /// already available are requested.
        /// </summary>
        private readonly List<string> _cocktailBonusAssets = new List<string>
        {
            "cocktail_preloader",
            "cocktail_bonus_minigame",
            "cocktail_bonus_minigame_new",
        };

        public PaymentPageTemplateServiceAssetsDecorator(
            PaymentPageTemplateService paymentPageTemplateService,
            IRemoteAssetsHandler remoteAssetsHandler)
        {
            _paymentPageTemplateService = paymentPageTemplateService;
            _remoteAssetsHandler = remoteAssetsHandler;
        }

        public Task<PaymentPageTemplateModel> GetPaymentPageById(int pageId)
        {
            return GetAssetsInBackground(_paymentPageTemplateService.GetPaymentPageById(pageId));
        }

        /// <summary>
        /// The default of null for pageTypes is passed on to the inner service and then to the API.
        /// </summary>
        public Task<PaymentPageTemplateModel> GetPaymentPage(PaymentPageType[] pageTypes = null, PaymentPageType comfortZoneType = PaymentPageType.Unknown)
        {
            return GetAssetsInBackground(_paymentPageTemplateService.GetPaymentPage(pageTypes, comfortZoneType));
        }

        public Task<PaymentPageTemplateModel> GetPaymentPageWithParameters(PaymentPageType[] pageTypes, KeyValuePair<string, string>[] additionalParameters)
        {
            return GetAssetsInBackground(_paymentPageTemplateService.GetPaymentPageWithParameters(pageTypes, additionalParameters));
        }

        private async Task<PaymentPageTemplateModel> GetAssetsInBackground(Task<PaymentPageTemplateModel> pptTask)
        {
            // Any exception that reaches the inner task is rethrown here, before the asset check
            // runs.
            var ppt = await pptTask;
            
            var cardsAvailable = ppt.CardHolders.SelectMany(holder => holder.Cards);
            // Only benefits of the BuyButton item type count; a CocktailBonus benefit of any other
            // item type does not trigger an asset request.
            if (cardsAvailable.Any(card => card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.BuyButton)
                .Any(benefit => benefit.SkuId == SkuId.CocktailBonus)))
            {
                // The availability check is repeated on every page load, so assets already present
                // are not requested again.
                _cocktailBonusAssets.Where(asset => !_remoteAssetsHandler.IsAssetsAvailable(asset))
                    .Each(asset => _remoteAssetsHandler.RequestResources(asset));
            }

            return ppt;
        }
    }
}
