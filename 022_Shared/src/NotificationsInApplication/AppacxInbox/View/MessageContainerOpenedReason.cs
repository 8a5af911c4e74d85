/*
 * Reasons a message container opened: None 0, Auto 1 and Manual 2.
 */
namespace BRITEVEX.Shared.Notifications
{
    public enum MessageContainerOpenedReason
    {
        None = 0,
        Auto,
        Manual
    }
}
