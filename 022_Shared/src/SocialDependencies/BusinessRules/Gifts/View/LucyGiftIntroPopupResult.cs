namespace BRITEVEX.Shared.Gifts.View
{
    public enum LucyGiftIntroPopupResult
    {
        Collect,
        // ArenaController's name for it.
        Click = Collect,
    }
}
