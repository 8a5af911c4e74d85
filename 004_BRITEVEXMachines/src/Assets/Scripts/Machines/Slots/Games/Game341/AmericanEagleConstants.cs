/*
 * Holds the fixed strings and numbers shared by the Game341 components: state machine event names,
 * scene node ids, icon indexes and the table of per-reel replacement icons.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    public class AmericanEagleConstants
    {
        public const string StateOn = "on";
        public const string StateOff = "off";
        public const string StatePlayPattern = "play_{0}";
        public const string DefaultState = "default";
        public const string ReelAnimId = "anim_bg";
        public const string LeverId = "handler";
        public const string AnimState = "anim";

        public const int RegularWildIndex = 2;
        public const int GoldWildIndex = 9;
        public const int ScatterBonusNumber = 1;
        public const int DelayBeforeTotalWild = 1000;
        public const int WildRegularStickIconIndex = 17;
        public const int WildGoldStickIconIndex = 18;
        public const int MinimalHeightForLeverAnim = 320;

        /// <summary>
        /// Row i belongs to reel i. Column 0 replaces the regular wild (2) and column 1 the gold
        /// wild (9) on that reel, so a gold wild on reel 1 becomes 15. Only three reels have rows.
        /// </summary>
        public static readonly List<int[]> ReplacingIconReels = new List<int[]>
        {
            new[] {11, 14},
            new[] {12, 15},
            new[] {13, 16},
        };
    }
}
