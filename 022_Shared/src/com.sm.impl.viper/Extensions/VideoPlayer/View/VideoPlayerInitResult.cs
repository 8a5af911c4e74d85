namespace BRITEVEX.VideoPlayer.View
{
    public enum VideoPlayerInitResult
    {
        // values chosen: no file of the sources gives them
        Successful = 0,
        Failed = 1,
        Overtime = 2,
        Canceled = 3
    }
}
