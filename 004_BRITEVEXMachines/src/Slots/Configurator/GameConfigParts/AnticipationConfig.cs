/*
 * Adapts the anticipation section of the JSON config to IAnticipationConfig. It passes most values
 * through unchanged, scales the spin speed by frame rate and height, and normalizes the per-icon
 * minimum counts once at construction.
 */
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Config.Dto;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Config
{
    public class AnticipationConfig : IAnticipationConfig
    {
        private readonly AnticipationParameters _config;
        private readonly int _fps;
        private readonly int _heightResolution;
        private readonly int[] _minIconsForWin;

        public AnticipationConfig(AnticipationParameters config, int fps, int heightResolution)
        {
            _config = config;
            _fps = fps;
            _heightResolution = heightResolution;
            // Minimum counts are used as given when their length matches the icons. Otherwise the
            // first value is repeated once per icon: icons [3,7,9] with minimums [2] give [2,2,2].
            // Index 0 throws if the lengths differ and the minimums array is empty.
            _minIconsForWin = _config.icons.Length == _config.anticipationMinIconsForWin.Length
                ? _config.anticipationMinIconsForWin
                : Enumerable.Repeat(_config.anticipationMinIconsForWin[0], _config.icons.Length).ToArray();
        }

        /// <summary>
        /// This uses integer math, spinSpeed × fps × height / 640. For example, 10 at 30 fps and
        /// height 1280 gives 384000 / 640 = 600.
        /// </summary>
        public int AnticipatedSpinSpeed { get { return _config.spinSpeed * _fps * _heightResolution / 640; } }
        /// <summary>
        /// This is a fixed value that is not read from config.
        /// </summary>
        public int AcceleratedDuration { get { return 20; } }
        public int[][] AnticipationReels { get { return _config.reels; } }
        public int[] AnticipationIcons { get { return _config.icons; } }
        public int[][] AdditionalAnticipationIcons { get { return _config.additionalIcons; } }
        public int[] MinIconsForWin { get { return _minIconsForWin; } }
        public int ContinueDurationAnticipating { get { return _config.continueDurationAnticipating; } }
        public int ContinueDurationNotAnticipating { get { return _config.continueDurationNotAnticipating; } }
    }
}
