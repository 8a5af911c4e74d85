/*
 * Maps SkuId.SlotMissionsPowerUp to a power-up model built from the spin count nested in the DTO's
 * data member.
 */
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitSlotMissionsPowerUpModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSlotMissionsPowerUpModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.SlotMissionsPowerUp;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto data)
        {
            PaymentPageTemplateBenefitSlotMissionsPowerUpDto dto =
                data as PaymentPageTemplateBenefitSlotMissionsPowerUpDto;

            // A null or mistyped input logs an error and returns the shared Empty model.
            if (dto == null)
            {
                Log.Error("Invalid SlotMissionsPowerUpData benefit dto");
                return PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel.Empty;
            }

            // The spin count is read from the nested data object and handed to the model as is.
            return new PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel(dto.data.spins);
        }
    }
}
