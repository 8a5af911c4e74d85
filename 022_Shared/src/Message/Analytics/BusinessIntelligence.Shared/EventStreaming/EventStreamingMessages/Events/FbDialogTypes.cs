/*
 * Dialog types numbered 0 to 5, ScoreBoard to MegaBonusReminder, with FromGifts explicitly 6.
 */
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public enum FbDialogTypes
    {
        ScoreBoard,
        InviteFriends,
        Gcp,
        MegaBonus,
        Email,
        MegaBonusReminder,
        /// <summary>
        /// Four aliases share 3 or 5, so ToString on those values may print any of the names
        /// sharing them.
        /// </summary>
        MegaBonusFacebookPermission = MegaBonus, FBPointLoss = MegaBonusReminder, POST_20_POPUP = MegaBonus, POST_20_REMINDER = MegaBonusReminder,
        // value chosen
        FromGifts = 6,
    }
}
