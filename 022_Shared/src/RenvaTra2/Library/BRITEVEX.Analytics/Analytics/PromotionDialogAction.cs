/*
 * Promotion dialog actions; GetItNow is 0, the default, and BuyNow is 1.
 */
namespace BRITEVEX.Analytics
{
    public enum PromotionDialogAction
    {
        GetItNow = 0,
        BuyNow = 1
    }
}
