/*
 * Shows a card's main-benefit icon from downloadable assets. SetData takes the first Main benefit
 * and derives an asset name from its SKU and package size. If the repository returns a stream for
 * that name, the stream is fed to the single image node built in the constructor, and the node is
 * attached to the icon container. The same node is reused for every card; Reset and view disposal
 * detach it, and disposal also releases it.
 */
using System.Linq;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.DynamicAssets;
using PaymentPageTemplate.View;
using SYDENOR.Common.Model;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.Controls.V3.Factory;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardDynamicIconPresenter : PresenterBase<IPaymentPageTemplateCardView>,
                                                               IPaymentPageTemplateCardPresenter
    {
        private readonly DynamicAssetsRepository _assetsRepository;
        private readonly ImageStreamNode         _dynamicIcon;

        public PaymentPageTemplateCardDynamicIconPresenter(PresenterParameters parameters,
                                                           DynamicAssetsRepository assetsRepository,
                                                           IImageStreamNodeFactory imageStreamNodeFactory) :
            base(parameters)
        {
            _assetsRepository = assetsRepository;
            // One node per presenter, built against the view's game instance; it is attached and
            // detached many times but disposed only in OnViewDispose.
            _dynamicIcon      = imageStreamNodeFactory.Build(View.GameInstance);
        }

        public void Reset() { RemoveDynamicIcon(); }

        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation,
                            IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            // Expects at least one Main benefit; only the first one drives the icon.
            var mainBenefit = card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.Main)[0];
            TrySetDynamicIcon(mainBenefit);
        }

        private void TrySetDynamicIcon(PaymentPageTemplateBenefitModel benefitData)
        {
            var dynamicIconName = GetDynamicIconName(benefitData.SkuId, benefitData);

            // No SKU branch matched, so there is no asset to ask for and the container is left as
            // it is.
            if (dynamicIconName == string.Empty) { return; }

            var dynamicIconStream = _assetsRepository.GetIcon(dynamicIconName);

            // A missing asset leaves the container untouched rather than attaching an empty node.
            if (dynamicIconStream != null)
            {
                _dynamicIcon.SetStream(dynamicIconStream);
                View.PlaceIconContainer.AddChild(_dynamicIcon);
                View.Icons_Holder();
            }
        }

        /// <summary>
        /// Coins and gems use a denomination prefix plus a one-based package number, e.g.
        /// PackageSizeIndex 2 gives the prefix followed by 3. Boosters use the fixed name from
        /// BoosterIconsTypeMap, and any other SKU returns the empty default. Only the skuId
        /// argument selects the branch.
        /// </summary>
        private static string GetDynamicIconName(SkuId skuId, PaymentPageTemplateBenefitModel benefitData)
        {
            string dynamicIconName = string.Empty;

            if (skuId == SkuId.Coins)
            {
                var paymentPageTemplateBenefitDataCoinsModel = benefitData.GetBenefitData<PaymentPageTemplateBenefitDataCoinsModel>();
                dynamicIconName = PaymentPageFaceliftDynamicAssetsIds.CoinsDenominations + (paymentPageTemplateBenefitDataCoinsModel.PackageSizeIndex + 1);
            }
            else if (skuId == SkuId.Gems)
            {
                var paymentPageTemplateBenefitDataSecondCurrency = benefitData.GetBenefitData<PaymentPageTemplateBenefitDataSecondCurrencyModel>();
                dynamicIconName = PaymentPageFaceliftDynamicAssetsIds.GemsDenominations + (paymentPageTemplateBenefitDataSecondCurrency.PackageSizeIndex + 1);
            }
            else if (PaymentPageFaceliftDynamicAssetsIds.BoosterIconsTypeMap
                         .ContainsKey(skuId))
            {
                dynamicIconName = PaymentPageFaceliftDynamicAssetsIds.BoosterIconsTypeMap[skuId];
            }

            return dynamicIconName;
        }

        protected override void OnViewDispose()
        {
            base.OnViewDispose();
            // Detached before disposal so the container no longer holds the node when it is
            // released.
            RemoveDynamicIcon();
            _dynamicIcon.Dispose();
        }

        private void RemoveDynamicIcon()
        {
            // The Contains guard makes removal a no-op when nothing was attached, so Reset and
            // OnViewDispose can both call this at any time.
            if (View.PlaceIconContainer.Children.Contains(_dynamicIcon))
            {
                View.PlaceIconContainer.RemoveChild(_dynamicIcon);
            }
        }
    }
}
