/*
 * Checks its inputs, then hands the building of a personal offer view model from an offer and its
 * payment page template to PersonalOffersModelBuilder.
 */
using PaymentPageTemplate.API.Model;
using BRITEVEX.PersonalOffers.API.Commands;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Service;

namespace BRITEVEX.Shared.PersonalOffers.Commands
{
    public class BuildPersonalOfferViewModelCommand : IBuildPersonalOfferViewModelCommand
    {
        private readonly PersonalOffersModelBuilder _builder;
        
        public BuildPersonalOfferViewModelCommand(PersonalOffersModelBuilder builder)
        {
            _builder = builder;
        }

        public PersonalOfferViewModel Execute(PersonalOfferModel offer, PaymentPageTemplateModel paymentPageTemplate)
        {
            // An Empty offer, an offer whose OfferId is null or empty, or an Empty template
            // short-circuits to PersonalOfferViewModel.Empty without calling the builder.
            if (offer == PersonalOfferModel.Empty || string.IsNullOrEmpty(offer.OfferId) || paymentPageTemplate == PaymentPageTemplateModel.Empty)
                return PersonalOfferViewModel.Empty;

            return _builder.BuildPersonalOfferViewModel(offer, paymentPageTemplate);
        }
    }
}
