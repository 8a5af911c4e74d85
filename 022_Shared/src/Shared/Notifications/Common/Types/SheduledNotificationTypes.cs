/*
 * Scheduled notification kinds: Bonus 0 and Booster 1.
 */
namespace BRITEVEX.Shared.Notifications
{
    public enum SheduledNotificationTypes
    {
        Bonus,
    
        Booster 
    }
}
