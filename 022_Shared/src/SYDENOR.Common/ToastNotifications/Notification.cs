namespace SYDENOR.Common.ToastNotifications
{
    public enum Notification
    {
        Unknown,
        Jackpot
    }
}
