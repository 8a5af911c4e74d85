/*
 * Prunes a page template model down to the options whose set of main-benefit SKUs equals one of
 * the supported bundles. It rebuilds cards and holders around the survivors. A card left with no
 * valid options is dropped silently, and a holder left with no cards is dropped with an error log.
 * If every holder goes, the Empty sentinel is returned. Surviving models are newly constructed
 * rather than edited in place, so the raw model keeps all its options.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Command
{
    public class PaymentPageTemplateFilterSupportedBundlesCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateFilterSupportedBundlesCommand));

        public PaymentPageTemplateModel Execute(PaymentPageTemplateModel rawModel, List<SkuId[]> supportedBundles)
        {
            // An Empty input short-circuits, so no bundle sorting or logging happens for it.
            if (rawModel == PaymentPageTemplateModel.Empty)
            {
                return PaymentPageTemplateModel.Empty;
            }

            // Each supported bundle is sorted once so that options can later be compared with
            // SequenceEqual regardless of order. For example, bundle [B, A] becomes [A, B].
            List<SkuId[]> sortedSupportedBundles = supportedBundles.Select(boundle => boundle.OrderBy(sku =>sku).ToArray()).ToList();
            List<PaymentPageTemplateCardHolderModel> holders = new List<PaymentPageTemplateCardHolderModel>();

            foreach (PaymentPageTemplateCardHolderModel holder in rawModel.CardHolders)
            {
                List<PaymentPageTemplateCardModel> validCards = GetValidCardsInHolder(holder, sortedSupportedBundles);
                if (validCards.Count > 0)
                {
                    holders.Add(new PaymentPageTemplateCardHolderModel(holder.Type, holder.PositionId, validCards.ToArray()));
                } else
                {
                    Log.Error($"PaymentCardHolderType {holder.Type}, " +
                              $"PositionId: {holder.PositionId} removed, " +
                              "because it hasn't valid cards");
                }
            }

            if (holders.Count > 0)
            {
                // Only the holders are filtered; DynamicUi and ComfortZonePosition are carried
                // over unchanged.
                return new PaymentPageTemplateModel(holders.ToArray(), rawModel.DynamicUi, rawModel.ComfortZonePosition);
            }

            return PaymentPageTemplateModel.Empty;
        }

        private List<PaymentPageTemplateCardModel> GetValidCardsInHolder(PaymentPageTemplateCardHolderModel holder, List<SkuId[]> supportedBundels)
        {
            List<PaymentPageTemplateCardModel> validCards = new List<PaymentPageTemplateCardModel>();
            foreach (var card in holder.Cards)
            {
                var options = GetValidOptionsInCard(card, supportedBundels);
                if (options.Count > 0)
                {
                    // The rebuilt card keeps its benefits and its best-value and most-popular
                    // flags; only its options are replaced by the filtered list.
                    validCards.Add(new PaymentPageTemplateCardModel(card.Type, options.ToArray(), card.Benefits, card.IsBestValue, card.IsMostPopular));
                }
            }
            return validCards;
        }

        private List<PaymentPageTemplateOptionModel> GetValidOptionsInCard(PaymentPageTemplateCardModel card, List<SkuId[]> supportedBundels)
        {
            List<PaymentPageTemplateOptionModel> validOptions = new List<PaymentPageTemplateOptionModel>();
            foreach (PaymentPageTemplateOptionModel option in card.Options)
            {
                // The option's SKUs are sorted the same way as the bundles. Main benefits B, A
                // give [A, B], which matches supported [A, B]. Duplicates and length still count:
                // [A] or [A, A, B] do not match [A, B]. An option with no main benefits gives an
                // empty list, which matches only an empty supported bundle.
                List<SkuId> bundle = option.MainBenefits.Select(benefit => benefit.SkuId).OrderBy(i => i).ToList();
                if (supportedBundels.Any(b => b.SequenceEqual(bundle)))
                {
                    validOptions.Add(option);
                }
                else
                {
                    Log.Error($"PaymentpageTemplateOptionId: {option.OptionId}, " +
                                      $"pageAttributeId: {option.PageAttributeId}, " +
                                      $"paymentPageId: {option.PaymentPageId} removed because bundel [{string.Join(",", bundle)}] not supported!");
                }
            }
            return validOptions;
        }
    }
}
