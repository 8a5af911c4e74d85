/*
 * Reads the generic amount DTO for the DoorsExtraTickets SKU and turns it into a doors tickets
 * model with that amount. The DTO type is the shared amount type rather than a dedicated one, so
 * any amount DTO is accepted. A null DTO, another type or a negative amount is logged and yields
 * the Empty model.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitDoorsTicketsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitDoorsTicketsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.DoorsExtraTickets;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData = benefitDto as PaymentPageTemplateBenefitAmountDto;
            if (benefitData == null || benefitData.amount < 0)
            {
                Log.Error("Doors Extra Tickets benefit dto is not valid");
                return PaymentPageTemplateBenefitDataDoorsTicketsModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataDoorsTicketsModel(benefitData.amount);
        }
    }
}
