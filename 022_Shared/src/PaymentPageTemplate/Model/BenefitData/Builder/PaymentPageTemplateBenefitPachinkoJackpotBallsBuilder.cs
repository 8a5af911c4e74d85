/*
 * Converts a PachinkoJackpotBalls benefit DTO into a model carrying a board id, a ball type and a
 * ball amount.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.Api.Response.SkuData;
using PaymentPageTemplate.API.Model.Benefits;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitPachinkoJackpotBallsBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.PachinkoJackpotBalls;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            PaymentPageTemplateBenefitPachinkoJackpotBallsDataDto  dto = 
                benefitDataDto as PaymentPageTemplateBenefitPachinkoJackpotBallsDataDto;
           
            // This builder returns Empty without logging, whether the DTO is null, of the wrong
            // type, or has an amount of zero or below.
            if (dto == null || dto.amount <= 0)
            {
                return PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel.Empty;
            }

            // Only amount is validated; boardId and ballType are passed on as given.
            return new PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel(dto.boardId, dto.ballType, dto.amount);
        }
    }
}
