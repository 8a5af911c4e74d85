/*
 * Two trigger kinds. Button is 0, the default for unset fields.
 */
namespace SM.TimeMachine.Api
{
    public enum TriggerType
    {
        Button,
        Reel,
    }
}
