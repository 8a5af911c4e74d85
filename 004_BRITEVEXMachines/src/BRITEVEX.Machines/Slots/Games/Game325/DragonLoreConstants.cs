/*
 * Holds the fixed values for game 325: the scatter icon index, the animation names, the sound slot
 * indexes and sound ids, the high-value icon set and the fall delay.
 */
namespace BRITEVEX.Machines.Slots.Games.Game325
{
    internal class DragonLoreConstants
    {
        public const int ScatterIconIndex = 1;
        public const string AnimationName = "anim0";
        public const string ExplodeAnimationName = "anim1";

        public const int ScatterSoundIndex = 0;
        public const int WildSoundIndex = 1;
        public const int HighSoundIndex = 2;
        public const int LowSoundIndex = 3;
        /// <summary>
        /// A format string with one placeholder, filled in with a value to build a sound id.
        /// </summary>
        public const string SpecialSoundPattern = "special_{0}";

        /// <summary>
        /// DragonLoreActionPlanBuilder.IsDoubled reads this set to decide whether a wild on a win
        /// line gets a middle line.
        /// </summary>
        public static readonly int[] HighIcons = {3, 4, 5, 13, 14, 15};

        public const string HighIconSoundId = "hi";
        public const string LowIconSoundId = "low";

        public const float FallDelay = 200f;
    }
}
