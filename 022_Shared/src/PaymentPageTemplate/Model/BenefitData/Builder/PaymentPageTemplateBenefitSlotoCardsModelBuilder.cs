/*
 * Builds the card model for both SkuId.SlotoCards and SkuId.ShinyCard from a single card DTO type.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;
using Core.HttpApi.Extensions;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
	public class PaymentPageTemplateBenefitSlotoCardsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSlotoCardsModelBuilder");

        public bool CanConvert(SkuId sku)
		{
			return sku == SkuId.SlotoCards || sku == SkuId.ShinyCard;
		}
        
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
			PaymentPageTemplateBenefitSlotoCardsDataDto dto = 
				benefitDataDto as PaymentPageTemplateBenefitSlotoCardsDataDto;

            // Rareness, count and totalCount must all be positive, and totalCount must be at least
            // count. For example, count 2 with totalCount 5 passes, while count 3 with totalCount
            // 2 is rejected.
            if (dto == null || dto.rareness <= 0 || dto.count <= 0 || dto.totalCount <= 0 || dto.totalCount < dto.count)
            {
                Log.Error("Sloto cards benefit dto is not valid");
                return PaymentPageTemplateBenefitDataSlotoCardsModel.Empty;
            }

			// packageType is not part of the validation and is passed on as given.
			return new PaymentPageTemplateBenefitDataSlotoCardsModel(dto.rareness, dto.count, dto.totalCount, 
				dto.packageType);
		}
    }
}
