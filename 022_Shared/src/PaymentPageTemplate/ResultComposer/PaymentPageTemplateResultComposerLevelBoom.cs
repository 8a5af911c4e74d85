/*
 * Builds the LevelBoom purchase result from the bought option's first main benefit, read as
 * LevelBoom booster data, and reports SkuId.LevelBoom as the SKU it handles.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace PaymentPageTemplate.ResultComposer
{
    public class PaymentPageTemplateResultComposerLevelBoom : PaymentPageTemplateResultComposerBase
    {
        public override SkuId SupportedSku
        {
            get
            {
                return SkuId.LevelBoom;
            }
        }

        protected override BRITEVEX.Payments.API.Model.Result.BuyResultBase CreateAndFillSpecificResult(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option)
        {
            // Only MainBenefits[0] is read; an empty list throws before any result exists.
            var benefitData = option.MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataLevelBoomBoosterModel>();
            // Duration passes through an explicit int cast; the maximum multiplier fills
            // Multiplier, the minimum fills SecondMultiplier, and LevelLastDigit copies
            // LevelLastDigitForMaxMultiplier.
            return new BRITEVEX.Boosters.API.Model.BuyLevelBoomResult()
            {
                TimeToFinish = (int)benefitData.Duration,
                Multiplier = benefitData.MaxMultiplier,
                SecondMultiplier = benefitData.MinMultiplier,
                LevelLastDigit = benefitData.LevelLastDigitForMaxMultiplier
            };
        }
    }
}
