/*
 * Handles SkuId.SagaExtraSpinsBooster by reading a mission extra-spins DTO. It builds a model from
 * the spin count plus the milestone and task id of the DTO's scope.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.SagaExtraSpinsBooster;

        }

         public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto spinsBenefitDataDto)
        {
            PaymentPageTemplateBenefitMissionExtraSpinsDto dto = 
                spinsBenefitDataDto as PaymentPageTemplateBenefitMissionExtraSpinsDto;

            // The conditions are evaluated left to right, so scope is tested for null before its
            // milestone and taskId are read. A spin count of zero, or an empty milestone or
            // taskId, is enough to reject the DTO.
            if (dto == null || dto.extraSpins <= 0 || 
                dto.scope == null || string.IsNullOrEmpty(dto.scope.milestone) || 
                string.IsNullOrEmpty(dto.scope.taskId))
            {
                Log.Error("Invalid SagaExtraSpinsBooster benefit dto");
                return PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModel.Empty;
            }

            // Only a spin count above zero reaches this point, and it is narrowed to int for the
            // model.
            return new PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModel((int)dto.extraSpins,
                dto.scope.milestone,
                dto.scope.taskId);
        }
    }
}
