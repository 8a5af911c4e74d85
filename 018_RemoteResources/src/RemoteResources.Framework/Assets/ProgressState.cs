namespace RemoteResources
{
    public enum ProgressState
    {
        Undefined,
        Pending,
        Progress,
        Delayed,
        Done,
        Completed = Done,
        About
    }
}
