namespace BRITEVEX.Shared.Gifts
{
    public enum InviteFriendsTrigger
    {
        CloseGiftCollectPopup,

        CloseTournamaniaEndedPopup,

        CollectSpecialBonus
    }
}
