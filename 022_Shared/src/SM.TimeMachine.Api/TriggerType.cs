namespace SM.TimeMachine.Api
{
    // What opened the time machine: the machine's button or a reel event.
    public enum TriggerType
    {
        Button,
        Reel,
    }
}
