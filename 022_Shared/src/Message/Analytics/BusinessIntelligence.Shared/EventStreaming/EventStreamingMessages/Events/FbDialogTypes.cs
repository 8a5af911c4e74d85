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
    }
}
