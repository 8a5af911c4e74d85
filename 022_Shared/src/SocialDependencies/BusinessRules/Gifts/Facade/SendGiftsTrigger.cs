namespace BRITEVEX.Shared.Gifts
{
    public enum SendGiftsTrigger
    {
        CollectCoupon,

        BackToLobby,

        BigWin,
        // ArenaController's name for the arena entered again, not from the login (the back-to-lobby trigger).
        ArenaInit = BackToLobby,
        // The arena's InAppMessageController's name for a coupon collected from an in-app offer (the coupon trigger).
        OffersPopUp = CollectCoupon
    }
}
