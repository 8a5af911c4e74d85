/*
 * Channel chosen for inviting a friend: email, SMS or WhatsApp.
 */
namespace BRITEVEX.Arena.Arena.Settings.Model
{
    public enum InviteFriendActionType
    {
        Email,
        Sms,
        WhatsApp
    }
}
