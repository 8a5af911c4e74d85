/*
 * Exposes the static section of the JSON config through IStaticConfig, returning the reel strips
 * and reel heights exactly as stored.
 */
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Config
{
    public class StaticConfig : IStaticConfig
    {
        private readonly Dto.StaticConfig _config;

        public StaticConfig(Dto.StaticConfig config)
        {
            _config = config;
        }

        public int[][] SpinedReels { get { return _config.reels; } }

        public int[] ReelsHeight
        {
            get { return _config.reelsHeight; }
        }
    }
}
