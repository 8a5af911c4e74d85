/*
 * Store or channel a purchase came from; Unknown is the zero default.
 */
namespace InAppPurchases
{
    public enum PurchaseType
    {
        Unknown,
        Android,
        Apple,
        Amazon,
        Windows,
        PayPal,
        Escalate,
        SlottoSocialSlot,
    }
}
