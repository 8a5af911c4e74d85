/*
 * Queries a payment page template by walking card holders to cards, then options, then main
 * benefits, to find the entries whose main benefits include a given SKU. It also reads typed
 * benefit data for a SKU. The queries return lazy LINQ sequences, evaluated again each time they
 * are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.API.Extensions
{
    public static class PaymentPageTemplateModelExtensions
    {
        /// <summary>
        /// Delegates to GetCardHoldersWithMainBenefit with an SKU equality predicate, so a holder
        /// is kept if any option on any of its cards has that main benefit.
        /// </summary>
        public static IEnumerable<PaymentPageTemplateCardHolderModel> GetCardHoldersWithMainSku(this PaymentPageTemplateModel model, SYDENOR.Common.Model.SkuId sku)
        {
            return model.GetCardHoldersWithMainBenefit(benefit => benefit.SkuId == sku);
        }

        public static IEnumerable<PaymentPageTemplateCardModel> GetCardsWithMainSku(this PaymentPageTemplateModel model, SYDENOR.Common.Model.SkuId sku)
        {
            return model
                .CardHolders
                .SelectMany(holder => holder.Cards)
                .Where(card => card.Options
                    .SelectMany(option => option.MainBenefits)
                    .Any(benefit => benefit.SkuId == sku));
        }

        /// <summary>
        /// Yields matching options flattened across every card of every holder, in template order;
        /// a card with two matching options yields both.
        /// </summary>
        public static IEnumerable<PaymentPageTemplateOptionModel> GetOptionsWithMainSku(this PaymentPageTemplateModel model, SYDENOR.Common.Model.SkuId sku)
        {
            return model
                .CardHolders
                .SelectMany(holder => holder.Cards)
                .SelectMany(card => card.Options)
                .Where(option => option.MainBenefits.Any(benefit => benefit.SkuId == sku));
        }

        public static IEnumerable<PaymentPageTemplateCardHolderModel> GetCardHoldersWithMainBenefit(this PaymentPageTemplateModel model, System.Func<PaymentPageTemplateBenefitModel, bool> predicate)
        {
            return model
                .CardHolders
                .Where(holder => holder.Cards
                    .SelectMany(card => card.Options)
                    .SelectMany(option => option.MainBenefits)
                    .Any(predicate));
        }

        /// <summary>
        /// Takes the first benefit with that SKU and returns null if none has it; later duplicates
        /// are ignored.
        /// </summary>
        public static T GetSkuData<T>(this PaymentPageTemplateBenefitModel[] models, SYDENOR.Common.Model.SkuId skuId)
            where T : PaymentPageTemplateBenefitDataModelBase
        {
            var model = models.FirstOrDefault(benefit => benefit.SkuId == skuId);
            return model != null ? model.GetBenefitData<T>() : null;
        }
    }
}
