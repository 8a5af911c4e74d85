/*
 * Converts a SkuId to the decimal string of its integer value.
 */
namespace SYDENOR.Common.Model
{
    public static class SkuIdExtensions
    {
        public static string ToStringSku(this SkuId skuId)
        {
            return ((int) skuId).ToString();
        }
    }
}
