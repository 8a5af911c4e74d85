/*
 * Holds a card's facelift kind and its UI callbacks; each callback starts as a no-op, so it can be
 * invoked safely before a handler is assigned.
 */
using System;
using PaymentPageTemplate.API.Model;

namespace PaymentPageTemplate.ViewModel
{
    public class PaymentPageTemplateCardViewModel
    {
        public PaymentPageFaceliftKind PaymentPageFaceliftKind;
        
        public Action<PaymentPageTemplateCardModel, PaymentPageTemplateOptionModel> BuyClicked = (a, b) => {};
        public Action BenefitsScrolling = () => {};
        public Action<PaymentPageTemplateCardModel> BenefitsOpened = a => {};
        public Action StartPromocodeAnimation = () => {};
    }
}
