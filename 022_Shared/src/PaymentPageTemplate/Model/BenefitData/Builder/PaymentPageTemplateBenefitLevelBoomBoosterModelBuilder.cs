/*
 * Converts a LevelBoom SKU's benefit DTO into a level-boom booster model after three ordered
 * checks, each with its own log message. Every failure returns the base class's Undefined model
 * rather than a type-specific Empty.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using Evtero.Ext;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitLevelBoomBoosterModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitLevelBoomBoosterModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.LevelBoom;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            PaymentPageTemplateBenefitLevelBoomBoosterDataDto  dto = 
                benefitDataDto as PaymentPageTemplateBenefitLevelBoomBoosterDataDto;

            // The type check must come first, because the later checks read dto fields and would
            // throw on a null reference.
            if (dto == null)
            {
                Log.Error("Level boom booster dto is not valid");
                return PaymentPageTemplateBenefitDataModelBase.Undefined;
            }

            // A duration of 0 or less is rejected, so 1 is the smallest duration that gets
            // through.
            if (dto.duration <= 0)
            {
                Log.Error("Duration in level boom booster dto is not valid (less or equals zero)");
                return PaymentPageTemplateBenefitDataModelBase.Undefined;
            }

            // The multiplier collection is rejected when the IsNullOrEmpty extension reports it,
            // which keeps a model from being built with no multipliers to look up.
            if (dto.levelLastDigitToMultipliers.IsNullOrEmpty())
            {
                Log.Error("levelLastDigitToMultipliers array in level boom booster dto is null or empty");
                return PaymentPageTemplateBenefitDataModelBase.Undefined;
            }

            // Reached only with a positive duration and a multiplier collection that passed the
            // emptiness check.
            return new PaymentPageTemplateBenefitDataLevelBoomBoosterModel(dto.levelLastDigitToMultipliers, dto.duration);
        }
    }
}
