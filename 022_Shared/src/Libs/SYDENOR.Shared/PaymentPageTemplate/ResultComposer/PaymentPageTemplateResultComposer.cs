/*
 * Builds the purchase result for a finished payment flow from the payment page card and the option
 * the player chose. Compose first calls the subclass hook, which creates the SKU-specific result
 * type and fills its own fields. Compose then writes the fields common to every SKU: success flag,
 * cost, gift card type, points taken from the payment's transaction status, and benefit amounts
 * looked up on the card. Because the common fields are written after the hook, they overwrite any
 * value the subclass puts in the same properties. Each lookup yields zero when its source data is
 * missing.
 */
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Payments.API.Model.TransactionStatus;

namespace PaymentPageTemplate.ResultComposer
{
    public abstract class PaymentPageTemplateResultComposerBase : IPaymentPageTemplateResultComposer
    {
        /// <summary>
        /// The SKU this composer handles; each concrete composer returns one fixed value.
        /// </summary>
        public abstract SkuId SupportedSku { get; }

        /// <summary>
        /// Called first by Compose, which writes to the returned object straight away, so an
        /// override must never return null.
        /// </summary>
        protected abstract BuyResultBase CreateAndFillSpecificResult(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option);

        /// <summary>
        /// IsSuccess is true only for PaymentFlowStatus.Completed; every other status, including
        /// failed or pending flows, still produces a filled result with IsSuccess false.
        /// </summary>
        public BuyResultBase Compose(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option)
        {
            var result = CreateAndFillSpecificResult(paymentFlowResult, card, option);

            result.IsSuccess = paymentFlowResult.Status == PaymentFlowStatus.Completed;
            result.Cost = option.Cost;
            result.CardTypeId = GetGiftCardType(card);
            result.SrPoints = GetTrsPoints(paymentFlowResult);
            result.ClubPoints = GetSlotoClubPoints(paymentFlowResult);
            result.ExtraPicks = GetExtraPicks(card);
            result.DoorsExtraTickets = GetDoorsExtraTickets(card);
            result.AdditionalGiftCards = GetAdditionalGiftCards(card);
            result.SlotoBucks = GetSlotoBucks(card);

            return result;
        }

        /// <summary>
        /// Points come only from a transaction status response that implements
        /// ITransactionStatusModelV3; a null anywhere in the Payment.Extra chain, or any other
        /// response type, gives 0.
        /// </summary>
        private static long GetTrsPoints(PaymentFlowResult paymentFlowResult)
        {
            if (paymentFlowResult == null || paymentFlowResult.Payment == null || paymentFlowResult.Payment.Extra == null)
                return 0L;

            var statusV3 = paymentFlowResult.Payment.Extra.TransactionStatusResponse as ITransactionStatusModelV3;
            if (statusV3 == null)
                return 0L;

            return statusV3.SrPoints;
        }
        
        /// <summary>
        /// Only the first GiftCard benefit on the card is used; if it has no gift card data, the
        /// null-conditional falls back to coupon type 0.
        /// </summary>
        private static int GetGiftCardType(PaymentPageTemplateCardModel card)
        {
            PaymentPageTemplateBenefitModel giftCardBenefit = card.Benefits
                .FirstOrDefault(b => b.SkuId == SkuId.GiftCard);

            if (giftCardBenefit != null)
            {
                return giftCardBenefit.GetBenefitData<PaymentPageTemplateBenefitDataGiftCardModel>()?.CouponTypeId ?? 0;
            }

            return 0;
        }

        /// <summary>
        /// Returns the SlotoClubPoints bundle quantity only when the status is V3 and reports that
        /// bundle as present, so GetBundleInfo is never called for a missing bundle; the 0f returns
        /// widen to double 0.
        /// </summary>
        private static double GetSlotoClubPoints(PaymentFlowResult paymentFlowResult)
        {
            if (paymentFlowResult == null || paymentFlowResult.Payment == null || paymentFlowResult.Payment.Extra == null)
                return 0f;

            var statusV3 = paymentFlowResult.Payment.Extra.TransactionStatusResponse as ITransactionStatusModelV3;
            if (statusV3 == null || !statusV3.IsBundlePresent(SkuId.SlotoClubPoints))
                return 0f;

            return statusV3.GetBundleInfo(SkuId.SlotoClubPoints).quantity;
        }

        /// <summary>
        /// Same pattern as the other card getters: the first benefit with the matching SKU supplies
        /// the value, and a missing benefit or missing data of the expected type gives 0.
        /// </summary>
        private static long GetExtraPicks(PaymentPageTemplateCardModel card)
        {
            var extraPicks = card.Benefits.FirstOrDefault(b => b.SkuId == SkuId.ExtraPicks);
            if (extraPicks != null)
            {
                var dataExtraPicks = extraPicks.GetBenefitData<PaymentPageTemplateBenefitDataExtraPicksModel>();
                return dataExtraPicks?.PickAmount ?? 0L;
            }
            return 0L;
        }

        private static int GetAdditionalGiftCards(PaymentPageTemplateCardModel card)
        {
            var additionalGiftCards = card.Benefits.FirstOrDefault(b => b.SkuId == SkuId.AdditionalGiftCards);
            if (additionalGiftCards != null)
                return additionalGiftCards.GetBenefitData<PaymentPageTemplateAdditionalGiftCardModel>()?.Delta ?? 0;

            return 0;
        }

        private static long GetDoorsExtraTickets(PaymentPageTemplateCardModel card)
        {
            var doorsExtraTickets = card.Benefits.FirstOrDefault(b => b.SkuId == SkuId.DoorsExtraTickets);
            if (doorsExtraTickets != null)
            {
                var dataDoorsTicket = doorsExtraTickets.GetBenefitData<PaymentPageTemplateBenefitDataDoorsTicketsModel>();
                return dataDoorsTicket?.TicketsAmount ?? 0L;
            }
            return 0L;
        }

        private static double GetSlotoBucks(PaymentPageTemplateCardModel card)
        {
            var slotoBucks = card.Benefits.FirstOrDefault(b => b.SkuId == SkuId.SlotoBucks);
            if (slotoBucks != null)
                return slotoBucks.GetBenefitData<PaymentPageTemplateBenefitDataSlotoBucksModel>()?.Amount ?? 0d;

            return 0d;
        }
    }
    
    public class PaymentPageTemplateResultComposerCoins : PaymentPageTemplateResultComposerBase
    {
        public override SkuId SupportedSku
        {
            get { return SkuId.Coins; }
        }

        protected override BuyResultBase CreateAndFillSpecificResult(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, 
            PaymentPageTemplateOptionModel option)
        {
            var result = new BuyCoinsResult();
            // Assumes the option has at least one main benefit and that the first one carries
            // coins data; an empty MainBenefits throws, and data of another type leaves dataModel
            // null, so reading Amount throws.
            var dataModel = option.MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataCoinsModel>();

            result.AdditionalInfo = new TransactionAdditionalInfo();
            // True when the card has any LuckySpin benefit, in either the current or the legacy
            // SKU.
            result.AdditionalInfo.mgapAvailable = card.Benefits.Any(model => model.SkuId == SkuId.LuckySpin || model.SkuId == SkuId.LuckySpinLegacy);
            result.PurchasedAmount = dataModel.Amount;
            result.PaymentOptionId = option.OptionId;

            return result;
        }
    }

    public class PaymentPageTemplateResultComposerGems : PaymentPageTemplateResultComposerBase
    {
        public override SkuId SupportedSku
        {
            get { return SkuId.Gems; }
        }

        protected override BuyResultBase CreateAndFillSpecificResult(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card,
            PaymentPageTemplateOptionModel option)
        {
            var result = new BuySecondCurrencyResult();

            // Same precondition as the coins composer: MainBenefits[0] must exist and carry
            // second-currency data.
            var dataModel = option.MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataSecondCurrencyModel>();
            result.AdditionalInfo = new TransactionAdditionalInfo();
            result.PurchasedAmount = dataModel.Amount;
            result.PaymentOptionId = option.OptionId;

            return result;
        }
    }
}
