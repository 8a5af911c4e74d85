/*
 * Profile button actions, numbered 0 to 5 implicitly in declaration order.
 */
namespace BRITEVEX.PlayerProfile.API
{
    public enum PlayerProfileButtonActionType
    {
        ConnectToFacebook,
        ShowInnerCircleBenefits,
        ContactSupport,
        Notifications,
        ShowTrs,
        ShowClanAction,
    }
}
