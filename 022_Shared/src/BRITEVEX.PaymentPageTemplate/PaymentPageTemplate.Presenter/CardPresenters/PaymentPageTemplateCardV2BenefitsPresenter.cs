/*
 * Builds a card's benefit icons and places them on the card. SetData awaits the icon presenters
 * from PaymentPageTemplateBenefitIconsProvider, then picks a layout from how many there are. It
 * marks every icon from the third on as small, then hands each icon's view container to the card
 * by index.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using PaymentPageTemplate.Provider;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using SYDENOR.Common.Utils;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.SkuHandler.API.Factory;
using BRITEVEX.SkuHandler.API.TextProvider;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2BenefitsPresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter {
        private const int SmallBenefitStartIndex = 2;

        private readonly IPresenterFactory _presenterFactory;
        private readonly ISkuIconFactory _skuIconFactory;
        private readonly ISkuTextProvider _skuTextProvider;

        public PaymentPageTemplateCardV2BenefitsPresenter(
            PresenterParameters parameters,
            IPresenterFactory presenterFactory,
            ISkuIconFactory skuIconFactory,
            ISkuTextProvider skuTextProvider) : base(parameters) {
            _presenterFactory = presenterFactory;
            _skuIconFactory = skuIconFactory;
            _skuTextProvider = skuTextProvider;
        }

        public async Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            var benefitIcons = await PaymentPageTemplateBenefitIconsProvider.Provide(
                viewModel,
                _presenterFactory,
                _skuIconFactory,
                _skuTextProvider,
                shouldShowCouponAnimation,
                token);

            // If cancelled while icons were being built, their views are disposed and nothing is
            // attached to the card.
            if (token.IsCancellationRequested) {
                benefitIcons.Each(icon => icon.ViewContainer.DisposeIfNotNull());
                return;
            }

            // With no icons the card's layout is left unchanged.
            if (benefitIcons.Length <= 0) {
                return;
            }

            HandleBenefitQuantity(benefitIcons);
            SetBenefitIconsToCard(benefitIcons);
        }

        private void HandleBenefitQuantity(PaymentPageTemplateCardV2BenefitIconPresenter[] benefitIcons) {
            // Zero is ruled out above, so this switch sees one or more icons; four or more all use
            // the four-benefit layout.
            switch (benefitIcons.Length) {
                case 1:
                    View.WithOneBenefit();
                    break;

                case 2:
                    View.WithTwoBenefits();
                    break;

                case 3:
                    View.WithThreeBenefits();
                    break;

                default:
                    View.WithFourBenefits();
                    HandleSmallBenefits(benefitIcons);
                    break;
            }
        }

        private static void HandleSmallBenefits(PaymentPageTemplateCardV2BenefitIconPresenter[] benefitIcons) {
            for (int i = 0; i < benefitIcons.Length; i++) {
                // Indices from SmallBenefitStartIndex (2) on become small; with five icons, 0 and
                // 1 stay full size and 2, 3 and 4 are small.
                if (i >= SmallBenefitStartIndex) {
                    benefitIcons[i].AsSmallBenefit();
                }
            }
        }

        private void SetBenefitIconsToCard(PaymentPageTemplateCardV2BenefitIconPresenter[] benefitIcons) {
            // Every icon is placed, including any past the fourth, at a slot numbered by its array
            // index.
            for (int i = 0; i < benefitIcons.Length; i++) {
                View.SetBenefit(i, benefitIcons[i].ViewContainer);
            }
        }
    }
}
