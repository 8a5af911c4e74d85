/*
 * Shows the card's best-value marker when the card model flags it and hides it otherwise; Reset
 * hides it so a reused card view starts without the marker.
 */
using BRITEVEX.Presenters.Presenter;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardBestValuePresenter : PresenterBase<IPaymentPageTemplateCardView>, IPaymentPageTemplateCardPresenter
    {
        public PaymentPageTemplateCardBestValuePresenter(PresenterParameters parameters) : base(parameters)
        {
        }
        
        public void Reset()
        {
            View.HideBestValue();
        }

        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            // Returns after showing, so the hide call below runs only for cards that are not
            // flagged as best value.
            if (card.IsBestValue)
            {
                View.ShowBestValue();
                
                return;
            }
            
            View.HideBestValue();
        }
    }
}
