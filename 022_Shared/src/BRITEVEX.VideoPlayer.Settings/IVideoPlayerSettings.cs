namespace BRITEVEX.VideoPlayer.Settings
{
    // The video players' settings: how long an initialization may take (ms), how often it is checked (ms), how many
    // times a failed one is tried again, and the adaptive stream's starting bitrate.
    public interface IVideoPlayerSettings
    {
        int MaxInitTime { get; }

        int RetriesAfterInitErrorAmount { get; }

        int CheckInitFrequency { get; }

        uint InitialBitrate { get; set; }
    }
}
