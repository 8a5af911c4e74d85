namespace InAppPurchases.GooglePlay
{
    /// <summary>Item types of the billing API; the names are the strings Google Play expects.</summary>
    public enum ItemType
    {
        inapp,
        subs,
    }
}
