/*
 * Enum of six dialog kinds with default values 0 to 5.
 */
namespace BRITEVEX.Shared.Analytics.Events
{
    public enum FbDialogTypes
    {
        ScoreBoard,
        InviteFriends,
        Gcp,
        MegaBonus,
        Email,
        MegaBonusReminder
    }
}
