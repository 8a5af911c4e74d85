namespace BRITEVEX.Shared.Gifts
{
    public enum SendGiftsTrigger
    {
        CollectCoupon,

        BackToLobby,

        BigWin,
        // ArenaController's name for the arena entered again, not from the login (the back-to-lobby trigger).
        ArenaInit = BackToLobby
    }
}
