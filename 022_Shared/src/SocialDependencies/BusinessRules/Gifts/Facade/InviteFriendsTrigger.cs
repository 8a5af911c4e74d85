namespace BRITEVEX.Shared.Gifts
{
    public enum InviteFriendsTrigger
    {
        CloseGiftCollectPopup,

        CloseTournamaniaEndedPopup,

        CollectSpecialBonus,

        // The special bonus's trigger as the arena's BonusController names it.
        BonusCollected = CollectSpecialBonus,

        // OpenGiftPageCommand's trigger when the gifts popup closed with nothing collected.
        None = CloseGiftCollectPopup
    }
}
