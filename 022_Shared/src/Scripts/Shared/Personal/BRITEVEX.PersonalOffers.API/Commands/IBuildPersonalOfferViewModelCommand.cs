/*
 * Combines a personal offer model and a payment page template into one view model.
 */
using BRITEVEX.PersonalOffers.API.Model;
using PaymentPageTemplate.API.Model;

namespace BRITEVEX.PersonalOffers.API.Commands
{
    public interface IBuildPersonalOfferViewModelCommand
    {
        PersonalOfferViewModel Execute(PersonalOfferModel offer, PaymentPageTemplateModel paymentPageTemplate);
    }
}
