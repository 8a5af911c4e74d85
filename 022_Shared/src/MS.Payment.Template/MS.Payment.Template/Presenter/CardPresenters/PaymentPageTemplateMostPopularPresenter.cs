/*
 * Shows the "most popular" marker on a card view when the card model is flagged as most popular,
 * and hides it in every other case. Reset hides the marker unconditionally, putting the view back
 * in its hidden state no matter what data it last received.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateMostPopularPresenter : PresenterBase<IPaymentPageTemplateCardView>, IPaymentPageTemplateCardPresenter
    {
        public PaymentPageTemplateMostPopularPresenter(PresenterParameters parameters) : base(parameters)
        {
        }

        public void Reset()
        {
            View.HideMostPopular();
        }

        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            if (card.IsMostPopular)
            {
                View.ShowMostPopular();
            }
            else
            {
                View.HideMostPopular();
            }
        }
    }
}
