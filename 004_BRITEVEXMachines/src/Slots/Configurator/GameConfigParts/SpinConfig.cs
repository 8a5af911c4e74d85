/*
 * Adapts one spin section of the JSON config to ISpinConfig. Speeds are multiplied by frame rate
 * and height resolution, then divided by 640. Durations come unchanged from the nested
 * spinDuration object, and a few values are constants. Every getter reads the stored DTO at call
 * time, so nothing is cached except the constructor arguments.
 */
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Shared.Logging;
using System;
using XLog;

namespace BRITEVEX.Machines.Slots.Config
{
    public class SpinConfig : ISpinConfig
    {
        private readonly Dto.SpinConfig _config;
        private readonly int _fps;
        private readonly int _heightResolution;
        private static readonly Logger Log = LogManager.Default.GetLogger("GameConfig");

        public SpinConfig(Dto.SpinConfig config, int fps, int heightResolution)
        {
            _config = config;
            _fps = fps;
            _heightResolution = heightResolution;
        }

        public int[][] SpinedReels { get { return _config.reels; } }
        public System.Collections.Generic.Dictionary<int, int[][]> ReelsByFreeSpinModeId { get { return _config.reelsByFreeSpinModeId; } }

        public int SpinSpeed
        {
            get
            {
                // Integer math multiplies before dividing, so the product must fit in an int. For
                // example, speed 20 at 60 fps and height 1080 gives 1296000 / 640 = 2025.
                var spinSpeed = _config.spinSpeed*_fps*_heightResolution/640;
                // A negative result is logged as an error but still returned.
                if (spinSpeed < 0)
                {
                    Log.Error(LogCategory.Core | LogCategory.Machine, $"Negative spin speed! Config.SpinSpeed = {_config.spinSpeed}, FPS = {_fps}, HeightResolution = {_heightResolution}");
                }
                return spinSpeed;
            }
        }

        public int[] SpinSpeedById
        {
            get
            {
                // A missing array stays null rather than becoming an empty array.
                if (_config.spinSpeedById == null)
                {
                    return null;
                }
                // A new array is built on every read with each entry scaled like SpinSpeed, so
                // callers can change it without touching the config.
                var speeds = new int[_config.spinSpeedById.Length];
                for (int i = 0; i < speeds.Length; i++)
                {
                    speeds[i] = _config.spinSpeedById[i]*_fps*_heightResolution/640;
                }
                return speeds;
            }
        }

        public bool UseAnticipation { get { return _config.UseAntisipation; } }
        public int[] Directions { get { return _config.directions; } }
        /// <summary>
        /// These read spinDuration, so a section without that object throws on access.
        /// </summary>
        public int AccelerationDuration { get { return _config.spinDuration.accelerationDuration; } }
        public int BounceDuration { get { return _config.spinDuration.bounceDuration; } }
        public int SpinStartDelay { get { return _config.spinDuration.spinStartDelay; } }
        public int SpinStopDelay { get { return _config.spinDuration.spinStopDelay; } }
        public int ContinueDuration { get { return _config.spinDuration.continueDuration; } }
        /// <summary>
        /// This is a fixed one-second value, not configurable.
        /// </summary>
        public int NoWinDelay { get { return 1000; } }
        public float BlinkDuration { get { return _config.winsBlinksDuration; } }
        /// <summary>
        /// This is one less than the configured blink count, but at least 1. For example, 3 gives
        /// 2, while 0 or 1 give 1.
        /// </summary>
        public int BlinkIterations { get { return Math.Max(_config.winsBlinks - 1, 1); } }
        public int[] SymbolReels { get { return _config.superSymbolsReels; } }
    }
}
