/*
 * Holds a ticket count for a doors benefit and reports it to the SKU layer as an amount model with
 * an empty second argument. The only constructor takes a count, so Empty is built with zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataDoorsTicketsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataDoorsTicketsModel Empty = new PaymentPageTemplateBenefitDataDoorsTicketsModel(0);

        public readonly long TicketsAmount;

        public PaymentPageTemplateBenefitDataDoorsTicketsModel(long ticketsAmount)
        {
            TicketsAmount = ticketsAmount;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(TicketsAmount, string.Empty);
        }
    }
}
