/*
 * Builds the buy result for a chosen card option by handing it to the result composer registered
 * for that option's first main-benefit SKU. The constructor indexes the injected composers by
 * their supported SKU. Execute runs Validate first, because the dictionary indexer would throw for
 * an unknown SKU. Invalid input yields EmptyBuyResult.Instance instead of an exception.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.ResultComposer;
using SYDENOR.Common.Model;
using BRITEVEX.Payments.API.Model.Result;
using XLog;

namespace PaymentPageTemplate.Command
{
    public class PaymentPageTemplateComposeResultCommand
    {
        /// <summary>
        /// Keyed by each composer's SupportedSku; ToDictionary throws ArgumentException at
        /// construction if two composers report the same SKU.
        /// </summary>
        private readonly Dictionary<SkuId, IPaymentPageTemplateResultComposer> _composersMap;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateComposeResultCommand));

        public PaymentPageTemplateComposeResultCommand(IPaymentPageTemplateResultComposer[] allResultComposers)
        {
            _composersMap = allResultComposers.ToDictionary(c => c.SupportedSku, c => c);
        }

        public BuyResultBase Execute(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option)
        {
            if (!Validate(paymentFlowResult, card, option))
            {
                return EmptyBuyResult.Instance;
            }
            // Only MainBenefits[0] picks the composer. Validate has already ensured the array is
            // non-empty and the key is present, so this lookup cannot miss.
            return _composersMap[option.MainBenefits[0].SkuId].Compose(paymentFlowResult, card, option);
        }

        private bool Validate(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option)
        {
            if (paymentFlowResult == null || card == null || option?.MainBenefits == null || option.MainBenefits.Length == 0)
            {
                Log.Error($"Compose, Wrong input, card is ${card}, option is ${option}");
                return false;
            }
            // Only Single and MultiBoosters cards pass; any other card type is rejected and
            // logged.
            if (card.Type != PaymentPageTemplateCardType.Single && card.Type != PaymentPageTemplateCardType.MultiBoosters)
            {
                Log.Error($"Unsupported cardtype {card.Type}");
                return false;
            }
            if (!_composersMap.ContainsKey(option.MainBenefits[0].SkuId))
            {
                Log.Error($"No composer found for SkuId {option.MainBenefits[0].SkuId}");
                return false;
            }
            return true;
        }
    }
}
