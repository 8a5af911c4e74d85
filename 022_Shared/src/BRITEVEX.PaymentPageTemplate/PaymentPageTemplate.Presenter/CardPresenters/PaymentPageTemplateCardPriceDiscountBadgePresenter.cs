/*
 * Shows or hides the card's price-discount badge based on the card's first purchase option,
 * writing that option's percentage followed by a percent sign when the option puts its discount on
 * the badge.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardPriceDiscountBadgePresenter : PresenterBase<IPaymentPageTemplateCardView>, IPaymentPageTemplateCardPresenter {
        public PaymentPageTemplateCardPriceDiscountBadgePresenter(PresenterParameters parameters) : base(parameters) {
        }

        public void Reset() {
            View.HidePriceDiscount();
        }

        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder) {
            // Options must hold at least one entry, and only the first is read.
            var option = card.Options[0];

            if (option.IsPriceDiscountOnBadge) {
                // A PercentageDiscount of 25 becomes the text "25%".
                View.ShowPriceDiscount($"{option.PercentageDiscount}%");
                return;
            }

            // Hiding in the other case clears a badge left over from earlier data.
            View.HidePriceDiscount();
        }
    }
}
