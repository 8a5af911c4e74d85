/*
 * Turns a TimeMachineWin benefit DTO into a model holding its win amount.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitTimeMachineWinModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitTimeMachineWinModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.TimeMachineWin;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            PaymentPageTemplateBenefitTimeMachineWinDataDto dto = benefitDto as PaymentPageTemplateBenefitTimeMachineWinDataDto;

            // The amount is compared against 0d, so zero passes and only values below it, such as
            // -1, are rejected. A null or mistyped DTO logs an error and returns the shared Empty
            // model.
            if (dto == null || dto.amount < 0d)
            {
                Log.Error("Time machine win benefit dto is not valid");
                return PaymentPageTemplateBenefitDataTimeMachineWinModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataTimeMachineWinModel(dto.amount);
        }
    }
}
