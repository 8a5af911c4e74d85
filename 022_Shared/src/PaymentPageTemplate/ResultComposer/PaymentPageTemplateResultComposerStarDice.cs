/*
 * Builds the StarDice purchase result, whose only field is the booster duration taken from the
 * bought option's first main benefit, and reports SkuId.StarDice as its SKU.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace PaymentPageTemplate.ResultComposer
{
    public class PaymentPageTemplateResultComposerStarDice : PaymentPageTemplateResultComposerBase
    {
        public override SkuId SupportedSku
        {
            get
            {
                return SkuId.StarDice;
            }
        }

        protected override BRITEVEX.Payments.API.Model.Result.BuyResultBase CreateAndFillSpecificResult(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option)
        {
            // Unlike the LevelBoom and MegaBonanza composers, this one sets no multiplier; the
            // duration is cast to int, and an empty MainBenefits list throws on indexing.
            return new BRITEVEX.Boosters.API.Model.BuyStarDiceResult()
            {
                TimeToFinish = (int)option.MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataStarDiceBoosterModel>().Duration
            };
        }
    }
}
