namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    // The bottom panel's promotions (boost me, bonus, tooltips) as one view: IFriendScoreboardView is one,
    // FriendScoreboardPromotionsBehavior wraps one and forwards these members to it.
    public interface IBottomPanelPromotionsBehavior :
        IBoostersPromotionView,
        IWhiteWedgesPromotionView,
        IBonusPromotionView,
        IBottomPanelPromotionSharingView
    {
    }
}
