/*
 * Holds a conversion id and a sale label as read-only strings set at construction.
 */
namespace BRITEVEX.Analytics.AdWords
{
    public class AdWordsSettings
    {
        public readonly string ConversionId;
        public readonly string SaleLabel;

        public AdWordsSettings(string conversionId, string saleLabel)
        {
            ConversionId = conversionId;
            SaleLabel = saleLabel;
        }
    }
}
