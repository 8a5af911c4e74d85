/*
 * Supplies default init timing: up to 10000 ms per initialization, one retry after a Failed init
 * (two attempts in all) and a 50 ms initialization poll. Timing members are virtual;
 * InitialBitrate reads and writes a static on VideoDataSourceDescription, so it affects every
 * instance.
 */
using Evtero.Video;

namespace BRITEVEX.VideoPlayer.Settings
{
    public class VideoPlayerSettingsDefault : IVideoPlayerSettings
    {
        public const int MaxInitTimeDefault = 10000;
        public const int RetriesAfterInitErrorAmountDefault = 1;
        public const int CheckInitFrequencyDefault = 50;
        public const uint InitialBitrateDefault = 0;

        public virtual int MaxInitTime => MaxInitTimeDefault;
        public virtual int RetriesAfterInitErrorAmount => RetriesAfterInitErrorAmountDefault;
        public virtual int CheckInitFrequency => CheckInitFrequencyDefault;

        public uint InitialBitrate {
            get => VideoDataSourceDescription.DefaultInitialBitrate;
            set => VideoDataSourceDescription.DefaultInitialBitrate = value;
        }
    }
}
