/*
 * Format string for the regular player's timeout message: {0} is the video URL, {1} the limit in
 * milliseconds.
 */
namespace BRITEVEX.VideoPlayer.View.Regular
{
    internal class RegularVideoPlayerErrorMessage
    {
        internal const string OvertimeError = "Streaming video {0} didn't initialized after {1} milliseconds.";
    }
}
