/*
 * Names the two media asset keys a payment card uses and gathers them in CardMediaAssetsList so
 * callers can loop over both.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Catalog;

namespace PaymentPageTemplate.View.AssetsTypesComposer
{
    public static class PaymentPageTemplateAssetsTypesComposer
    {
        public const string CardBackground = "background";
        public const string CardMainIcon = "main_icon";

        public static readonly string[] CardMediaAssetsList = { CardBackground, CardMainIcon };
    }
}
