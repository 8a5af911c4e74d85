/*
 * Reads a conversion id and a sale label from dynamic config once, at construction, into read-only
 * fields that subclasses inherit.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Analytics.AdWords
{
    public abstract class AdWordsSettings
    {
        public readonly string ConversionId;
        public readonly string SaleLabel;

        protected AdWordsSettings(IDynamicConfig dynamicConfig)
        {
            ConversionId = dynamicConfig.Get<string>("adwords:conversion_id");
            SaleLabel = dynamicConfig.Get<string>("adwords:payment_label");
        }
    }
}
