/*
 * Holds constants shared across the game's classes: icon ids, the two free-spin mode ids, counts
 * and delays, animation state names, name patterns and icon groups. ScatterType and FreeSpinModeId
 * are compared against the mode ids. The icon groups feed the reel correction, the random-wild
 * filter and the draw order.
 */
namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowConstants
    {
        public const int BonusIconId = 1;
        public const int BonusIconsConutToStartPicker = 3;
        public const int BonusIconCount = 5;
        public const int WildBoneIconId = 22;
        public const int WildReelIconId = 12;
        public const int DogHeadApearMin = 2;
        public const int DogHeadApearMax = 3;
        /// <summary>
        /// WildReelScatter and RandomWildScatter are the two mode values that ScatterType switches
        /// on. Any other value gets no wild animation.
        /// </summary>
        public const int WildReelScatter = 1;
        public const int RandomWildScatter = 2;
        
        public const int BonusPickerDelay = 1000;
        public const int RandomWildsPerDogJump = 3;
        public const int DogHeadsPerApearMin = 1;
        public const int DogHeadsPerApearMax = 5;

        /// <summary>
        /// These are format patterns that take a single index, for example
        /// string.Format(DogJumpPattern, 2).
        /// </summary>
        public const string DogJumpPattern = "anim{0}";
        public const string BonusIconPattern = "bonus_{0}";

        public const string Play0State = "play0";
        public const string Play1State = "play1";
        public const string PlayState = "play";
        public const string Anim0State = "anim0";
        public const string DefaultState = "default";
        public const string FadeInState = "fadeIn";
        public const string FadeOutState = "fadeOut";
        public const string StaticState = "static";
        public const string StatikState = "statik";
        public const string ShowState = "show";
        public const string OnState = "on";
        public const string OffState = "off";

        /// <summary>
        /// DoubleIcons at a reel edge must match their neighbour. Otherwise CorrectSpinReels swaps
        /// them for a random ReplacingIcons entry.
        /// </summary>
        public static readonly int[] DoubleIcons = { 3, 4, 5, 6, 7 };
        public static readonly int[] ReplacingIcons = { 8, 9, 10, 11 };
        public static readonly int[] ReplacedIcons = { 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 };
        /// <summary>
        /// Random-wild positions that already show one of these ids get no wild animation.
        /// </summary>
        public static readonly int[] NonRandomWilds = {2, 12}; 
    }
}
