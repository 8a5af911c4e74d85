/*
 * Single-value result: Collect 0, with Click as its alias.
 */
namespace BRITEVEX.Shared.Gifts.View
{
    public enum LucyGiftIntroPopupResult
    {
        Collect,
        Click = Collect,
    }
}
