/*
 * Invite triggers 0 to 2; None aliases CloseGiftCollectPopup (0) and BonusCollected aliases
 * CollectSpecialBonus (2).
 */
namespace BRITEVEX.Shared.Gifts
{
    public enum InviteFriendsTrigger
    {
        CloseGiftCollectPopup,

        CloseTournamaniaEndedPopup,

        CollectSpecialBonus,
        BonusCollected = CollectSpecialBonus,
        None = CloseGiftCollectPopup
    }
}
