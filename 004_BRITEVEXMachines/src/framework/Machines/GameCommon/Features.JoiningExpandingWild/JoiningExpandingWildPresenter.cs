/*
 * Holds a fixed popup resource path and name format patterns for the joining expanding wild
 * feature; each ByGameField pattern takes one more placeholder than its plain counterpart.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild
{
    internal class JoiningExpandingWildConstants
    {
        public const string ExpandingWildPath = "slot/popups/expandingWild/scene.object";
        public const string ExpandingWildSoundPattern = "sound_expand_{0}";
        public const string ExpandingWildPattern = "reel_{0}_{1}";
        public const string ExpandingWildRtPattern = "expandingWild_render_{0}";
        public const string ExpandingWildByGameFieldPattern = "reel_{0}_{1}_{2}";
        public const string ExpandingWildRtByGameFieldPattern = "expandingWild_render_{0}_{1}";
    }
}
