/*
 * Video player tuning values; only InitialBitrate can be changed through this interface.
 */
namespace BRITEVEX.VideoPlayer.Settings
{
    public interface IVideoPlayerSettings
    {
        int MaxInitTime { get; }

        int RetriesAfterInitErrorAmount { get; }

        int CheckInitFrequency { get; }

        uint InitialBitrate { get; set; }
    }
}
