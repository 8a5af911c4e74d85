namespace BRITEVEX.VideoPlayer.View
{
    public enum VideoPlayerType
    {
        // values chosen: no file of the sources gives them
        RegularVideoPlayer = 0,
        AdaptiveVideoPlayer = 1
    }
}
