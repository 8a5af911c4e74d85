/*
 * Fills the card's buy button: the formatted price of the first option, an indication when that
 * option can be bought with SlotoBucks, and a lucky-spin indication when the card's first
 * buy-button benefit is that SKU.
 */
using System.Linq;
using System.Threading.Tasks;
using Linq.Extras;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using SYDENOR.Common.Model;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2BuyButtonPresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter {
        private readonly ICurrencyFormatter _currencyFormatter;

        public PaymentPageTemplateCardV2BuyButtonPresenter(PresenterParameters parameters, ICurrencyFormatter currencyFormatter) : base(parameters) {
            _currencyFormatter = currencyFormatter;
        }

        public Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            // With no options the Empty option is used, so the price is formatted from its values
            // instead of failing.
            var option = viewModel.Options.FirstOrDefault(PaymentPageTemplateCardV2OptionViewModel.Empty);

            SetPrice(option);
            TryShowSlotoBucksIndication(option);
            TryShowBenefitIndication(viewModel);

            return Task.CompletedTask;
        }

        private void SetPrice(PaymentPageTemplateCardV2OptionViewModel option) {
            // Cost and CurrencyId go to the currency formatter, which returns the text with the
            // currency sign.
            var priceText = _currencyFormatter.FormatWithSign(option.Cost, option.CurrencyId);
            View.SetPrice(priceText);
        }

        private void TryShowSlotoBucksIndication(PaymentPageTemplateCardV2OptionViewModel option) {
            if (option.CanBePurchaseWithSlotoBucks) {
                // The indication is only ever shown here, never hidden.
                View.ShowSlotoBucksIndication();
            }
        }

        private void TryShowBenefitIndication(PaymentPageTemplateCardV2ViewModel viewModel) {
            // Only the first buy-button benefit is checked; with none, the Empty sentinel is
            // returned and the method stops.
            var buyButtonBenefit = viewModel.GetBenefitsByItemType(PaymentPageTemplateBenefitType.BuyButton)
                .FirstOrDefault(PaymentPageTemplateCardV2BenefitViewModel.Empty);

            if (buyButtonBenefit == PaymentPageTemplateCardV2BenefitViewModel.Empty) {
                return;
            }

            if (buyButtonBenefit.SkuId == SkuId.LuckySpin) {
                View.ShowLuckySpinIndication();
            }
        }
    }
}
