/*
 * Data processing modes accepted by ILimitedFacebook.UpdateDataProcessingOptions.
 */
namespace Facebook.Common
{
    public enum DataProcessingOptions
    {
        LimitedWithGeolocation,
    }
}
