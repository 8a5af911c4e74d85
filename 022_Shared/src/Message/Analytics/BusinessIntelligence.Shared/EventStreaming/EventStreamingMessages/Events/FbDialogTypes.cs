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
        // names MegaBonusController and its friends-permission popups give the same two dialogs
        MegaBonusFacebookPermission = MegaBonus, FBPointLoss = MegaBonusReminder, POST_20_POPUP = MegaBonus, POST_20_REMINDER = MegaBonusReminder,
        // the gifts popup's send-gift dialog. value chosen: no file of the sources gives it
        FromGifts = 6,
    }
}
