/*
 * Converts a SlotoBucks benefit DTO into a model holding its amount.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
	public class PaymentPageTemplateBenefitSlotoBucksModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSlotoBucksModelBuilder");

        public bool CanConvert(SkuId sku)
		{
			return sku == SkuId.SlotoBucks;
		}
        
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
			PaymentPageTemplateBenefitSlotoBucksDataDto dto = 
				benefitDataDto as PaymentPageTemplateBenefitSlotoBucksDataDto;

            // The amount is compared against 0d, so any value at or below zero, such as 0 or -5,
            // is rejected. A null or mistyped DTO fails the same test before amount is read.
            if (dto == null || dto.amount <= 0d)
            {
                Log.Error("Invalid SlotoBucks benefit dto");
                return PaymentPageTemplateBenefitDataSlotoBucksModel.Empty;
            }

			return new PaymentPageTemplateBenefitDataSlotoBucksModel(dto.amount);
		}
    }
}
