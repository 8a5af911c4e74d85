/*
 * Wraps one purchase option for a version-two card, passing through cost, currency and purchase
 * flags and wrapping each main benefit in a benefit view model.
 */
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SkuHandler.API.Model;

namespace PaymentPageTemplate.ViewModel
{
    public class PaymentPageTemplateCardV2OptionViewModel
    {
        private readonly PaymentPageTemplateOptionModel _model;

        public static readonly PaymentPageTemplateCardV2OptionViewModel Empty =
            new PaymentPageTemplateCardV2OptionViewModel(
                PaymentPageTemplateOptionModel.Empty);

        public PaymentPageTemplateOptionModel OptionModel => _model;

        public double Cost => _model.Cost;

        public CurrencyId CurrencyId => _model.CurrencyId;

        public bool CanBePurchaseWithSlotoBucks => _model.CanBePurchaseWithSlotoBucks;

        public readonly PaymentPageTemplateCardV2BenefitViewModel[] MainBenefits;

        public PaymentPageTemplateCardV2OptionViewModel(PaymentPageTemplateOptionModel model)
        {
            _model = model;

            // The benefit view models are built once into an array, in the model's order and
            // without visibility filtering. Later changes to the model's benefit sequence are not
            // reflected.
            MainBenefits = _model.MainBenefits
                .Select(benefit =>
                {
                    return new PaymentPageTemplateCardV2BenefitViewModel(benefit);
                }).ToArray();
        }
    }
}
