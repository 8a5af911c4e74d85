/*
 * Prepares the benefit icons of a payment card and the card's root presenter. Provide gathers the
 * visible benefits of the card and of its first option in PositionId order, creates an icon view
 * per benefit and loads SKU texts. It then wraps each view in an icon presenter and specializes
 * coins, gems and card benefits by index. After each await it checks the cancellation token,
 * disposing views already made and returning an empty array if cancelled.
 * PaymentPageTemplateCardPresenterProvider creates a root presenter with its view and awaits its
 * SetData.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Linq.Extras;
using Evtero.Ext;
using BRITEVEX.SkuHandler.API.Factory;
using PaymentPageTemplate.Presenter.CardPresenters;
using PaymentPageTemplate.ViewModel;
using PaymentPageTemplate.View.Benefits;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.SkuHandler.API.TextProvider;


namespace PaymentPageTemplate.Provider
{
    internal static class PaymentPageTemplateBenefitIconsProvider
    {
        public static async Task<PaymentPageTemplateCardV2BenefitIconPresenter[]> Provide(PaymentPageTemplateCardV2ViewModel cardViewModel, 
                                                                                          IPresenterFactory presenterFactory, 
                                                                                          ISkuIconFactory skuIconFactory, 
                                                                                          ISkuTextProvider skuTextProvider, 
                                                                                          bool shouldShowCouponAnimation, 
                                                                                          CancellationToken token)
        {
            // Card-level benefits are merged with the first option's main benefits, falling back
            // to the Empty option when there are no options. Hidden benefits are dropped and the
            // rest sorted by PositionId, which fixes the index order shared by skuModels, the icon
            // views and the texts.
            var benefitModels = cardViewModel.Benefits
                                             .Concat(cardViewModel.Options.FirstOrDefault(PaymentPageTemplateCardV2OptionViewModel.Empty).MainBenefits)
                                             .Where(b => b.IsVisible)
                                             .OrderBy(b => b.PositionId)
                                             .ToArray();
            var skuModels = benefitModels.Select(b => b.GetSkuModel()).ToArray();
            var iconViews = await skuIconFactory.CreateManyWithViewAsync<PaymentPageTemplateBenefitView, BRITEVEX.SkuHandler.API.Model.SkuModel>(skuModels, string.Empty, token);
            // Checked before the null test, so views already made are disposed on cancellation;
            // the ?. covers a null result.
            if (token.IsCancellationRequested)
            {
                iconViews?.Each(view => view.DisposeIfNotNull());
                return Core.Utils.Array<PaymentPageTemplateCardV2BenefitIconPresenter>.Empty;
            }
            
            if (iconViews == null)
            {
                Log.Warn(LogCategory.Feature, "Failed to prepare benefit icons: iconViews is null");
                return Core.Utils.Array<PaymentPageTemplateCardV2BenefitIconPresenter>.Empty;
            }

            // A count mismatch is only logged: the icons that were built are still used and
            // matched to benefits by index.
            if (iconViews.Length != benefitModels.Length)
            {
                Log.Warn(LogCategory.Feature, "Failed to prepare benefit icons for some benefits");
            }
            await skuTextProvider.Setup(skuModels, null, token);
            if (token.IsCancellationRequested)
            {
                iconViews.Each(view => view.DisposeIfNotNull());
                return Core.Utils.Array<PaymentPageTemplateCardV2BenefitIconPresenter>.Empty;
            }
            
            // One text per SKU model, so iconsTexts lines up with benefitModels by index; missing
            // texts are logged, not filtered out.
            var iconsTexts = skuModels.Select(skuTextProvider.GetText).ToArray();
            if (iconsTexts.Any(text => text == null))
            {
                Log.Warn(LogCategory.Feature, "Failed to prepare benefit texts for some benefits");
            }
        
            var iconPresenters = CreateIconPresenters(cardViewModel, presenterFactory, iconViews);
            
            OverrideIcons(cardViewModel, benefitModels, iconPresenters, iconsTexts, shouldShowCouponAnimation);

            return iconPresenters;
        }

        private static PaymentPageTemplateCardV2BenefitIconPresenter[] CreateIconPresenters(PaymentPageTemplateCardV2ViewModel cardViewModel,
                                                                                            IPresenterFactory presenterFactory,
                                                                                            PaymentPageTemplateBenefitView[] iconViews)
        {
            // One presenter per icon view, all sharing the same card view model; the result keeps
            // the icon view order.
            return iconViews
                   .Select(view => presenterFactory.CreateWithParam<PaymentPageTemplateCardV2BenefitIconPresenter, IPaymentPageTemplateBenefitView, PaymentPageTemplateCardV2ViewModel>(view, cardViewModel))
                   .ToArray();
        }
        
        private static void OverrideIcons(PaymentPageTemplateCardV2ViewModel cardViewModel,
                                          PaymentPageTemplateCardV2BenefitViewModel[] benefits,
                                          PaymentPageTemplateCardV2BenefitIconPresenter[] iconPresenters,
                                          string[] iconsTexts,
                                          bool shouldShowCouponAnimation)
        {
            // When any visible benefit has a promo code, the card's own multiple-benefits flag
            // decides. Otherwise visible discounted benefits are counted: two give true, one gives
            // false.
            bool hasMultipleBenefits = cardViewModel.HasVisibleBenefitsWithPromoCode
                                           ? cardViewModel.HasMultipleVisibleBenefits
                                           : cardViewModel.GetVisibleBenefitsWithDiscount().Length > 1;
            bool isSingleBenefit = cardViewModel.VisibleBenefits.Length == 1;

            // Benefits and presenters are paired by index, and the loop stops at the shorter
            // array. SKUs other than coins, gems and the two card types leave their presenter as
            // created.
            for (int i = 0; i < benefits.Length && i < iconPresenters.Length; i++)                              
            {
                switch(benefits[i].SkuId)
                {
                    case SYDENOR.Common.Model.SkuId.Coins:
                        var coinsData = benefits[i].GetBenefitData<API.Model.Benefits.PaymentPageTemplateBenefitDataCoinsModel>();
                        iconPresenters[i].AsCoinsBenefit(coinsData, hasMultipleBenefits, isSingleBenefit, shouldShowCouponAnimation);

                        break;    
                    case SYDENOR.Common.Model.SkuId.Gems:
                        var gemsData = benefits[i].GetBenefitData<API.Model.Benefits.PaymentPageTemplateBenefitDataSecondCurrencyModel>();
                        iconPresenters[i].AsGemsBenefit(gemsData, hasMultipleBenefits, isSingleBenefit, shouldShowCouponAnimation);

                        break;
                    case SYDENOR.Common.Model.SkuId.SlotoCards:
                    case SYDENOR.Common.Model.SkuId.ShinyCard:
                        var cardsData = benefits[i].GetBenefitData<API.Model.Benefits.PaymentPageTemplateBenefitDataSlotoCardsModel>();
                        // Missing card data shows an empty count rather than zero; the count and
                        // the SKU text are both passed to the presenter.
                        var count = cardsData == null ? string.Empty : cardsData.TotalCount.ToString();
                        iconPresenters[i].AsCardsBenefit(count, iconsTexts[i]);

                        break;
                }
            }
        }

        private static readonly XLog.Logger      Log = XLog.LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitIconsProvider));
    }

    public class PaymentPageTemplateCardPresenterProvider : IPaymentPageTemplateCardPresenterProvider
    {
        private readonly IPresenterFactory _presenterFactory;

        public PaymentPageTemplateCardPresenterProvider(IPresenterFactory presenterFactory)
        {
            _presenterFactory = presenterFactory;
        }

        /// <summary>
        /// Returns null for an invalid card model, a failed creation or a cancelled token. The
        /// validity check comes first, so no view is created for an invalid card.
        /// </summary>
        public async Task<PaymentPageTemplateCardV2RootPresenter> Provide(PaymentPageTemplateCardV2ViewModel cardViewModel, bool shouldShowCouponAnimation, CancellationToken token)
        {
            if (!cardViewModel.IsValid)
            {
                return null;
            }

            
            var presenter = await _presenterFactory.CreateWithViewAsync<PaymentPageTemplateCardV2RootPresenter, View.PaymentPageTemplateCardViewV2>(token, true);

            if (presenter == null || token.IsCancellationRequested)
            {
                return null;
            }

            // SetData is awaited before returning, so callers receive a presenter already filled
            // for this card.
            await presenter.SetData(cardViewModel, shouldShowCouponAnimation, token);
            
            return presenter;
        }
    }
}
