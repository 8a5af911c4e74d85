namespace BRITEVEX.VideoPlayer.View
{
    public enum VideoPlayerType
    {
        // values chosen: no file of the first commit gives them
        RegularVideoPlayer = 0,
        AdaptiveVideoPlayer = 1
    }
}
