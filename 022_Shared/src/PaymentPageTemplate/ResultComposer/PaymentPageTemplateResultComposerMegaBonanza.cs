/*
 * Builds the MegaBonanza purchase result from the bought option's first main benefit, read as
 * MegaBonanza booster data, and reports SkuId.MegaBonanza as its SKU.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace PaymentPageTemplate.ResultComposer
{
    public class PaymentPageTemplateResultComposerMegaBonanza : PaymentPageTemplateResultComposerBase
    {
        public override SkuId SupportedSku
        {
            get
            {
                return SkuId.MegaBonanza;
            }
        }

        protected override BRITEVEX.Payments.API.Model.Result.BuyResultBase CreateAndFillSpecificResult(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option)
        {
            // Only the first main benefit is read, and indexing an empty MainBenefits throws;
            // further main benefits do not affect the result.
            var benefitData = option.MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel>();
            // Duration is narrowed to int by an explicit cast; Multiplier is copied as is.
            return new BRITEVEX.Boosters.API.Model.BuyMegaBonanzaResult()
            {
                TimeToFinish = (int)benefitData.Duration,
                Multiplier = benefitData.Multiplier
            };
        }
    }
}
