/*
 * Carries the asset id of the payment page's dynamic UI, with an Empty instance whose AssetId is
 * an empty string.
 */
namespace PaymentPageTemplate.API.Model
{
    public class PaymentPageTemplateDynamicUiModel
    {
        #region Fields

        public string AssetId;

        #endregion

        #region Constructors

        private PaymentPageTemplateDynamicUiModel()
        {
            AssetId = string.Empty;
        }

        public PaymentPageTemplateDynamicUiModel(string assetId)
        {
            // The given id is stored as is, null included.
            AssetId = assetId;
        }

        #endregion

        #region Singleton.

        public static PaymentPageTemplateDynamicUiModel Empty = new PaymentPageTemplateDynamicUiModel();

        #endregion
    }
}
