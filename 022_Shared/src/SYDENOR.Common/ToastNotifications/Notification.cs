namespace SYDENOR.Common.ToastNotifications
{
    public enum Notification
    {
        Unknown,
        Jackpot,
        // the friend scoreboard's toasts (FriendPassingNotification, TopWinNotification)
        // value chosen: no file of the sources gives it
        FriendPassing,
        TopWin
    }
}
