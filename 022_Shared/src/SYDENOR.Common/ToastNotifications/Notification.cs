/*
 * Lists toast notification kinds, starting with Unknown at 0.
 */
namespace SYDENOR.Common.ToastNotifications
{
    public enum Notification
    {
        Unknown,
        Jackpot,
        // value chosen
        FriendPassing,
        TopWin
    }
}
