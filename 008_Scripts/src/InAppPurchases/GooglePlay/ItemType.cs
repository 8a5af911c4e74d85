/*
 * Two item kinds, inapp and subs, implicitly valued 0 and 1.
 */
namespace InAppPurchases.GooglePlay
{
    public enum ItemType
    {
        inapp,
        subs,
    }
}
