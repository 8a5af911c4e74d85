namespace BRITEVEX.VideoPlayer.View
{
    // Which player a video player view is (its ToString names it in the logs).
    public enum VideoPlayerType
    {
        // values chosen: no file of the first commit gives them
        RegularVideoPlayer = 0,
        AdaptiveVideoPlayer = 1
    }
}
