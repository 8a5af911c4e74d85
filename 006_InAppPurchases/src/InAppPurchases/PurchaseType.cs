namespace InAppPurchases
{
    // The store a purchase was made in.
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
