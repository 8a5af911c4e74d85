/*
 * Collects the fixed values of the clash feature. These are the item type numbers, id and resource
 * path strings, format patterns with a {0} slot, delay and time values, the stack size and the
 * priority order of item positions.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash
{
    public static class ClashFeatureConstants
    {
        /// <summary>
        /// Marks an item slot with no item, outside the type range 0 to 4.
        /// </summary>
        public const int InactiveItem = -1;
        public const int ItemTypeHero = 4;
        /// <summary>
        /// The first three types are private, so outside code reaches them only through
        /// ItemsPositionsPriority.
        /// </summary>
        private const int ItemTypeFirst = 0;
        private const int ItemTypeSecond = 1;
        private const int ItemTypeThird = 2;
        public const int ItemTypeLast = 3;
        
        /// <summary>
        /// Each pattern's {0} slot takes a value; for example, string.Format(PrizePoolTextPattern,
        /// 2) gives txt_2.
        /// </summary>
        public const string PrizePoolTextPattern = "txt_{0}";
        public const string ItemPositionPattern = "position{0}";
        public const string BurningPattern = "burning{0}";
        public const string HeroId = "hero";
        public const string DisappearId = "disappear";
        public const string HeroWinMovingStateId = "win_moving";
        public const string SuperWinStateId = "win_super";
        public const string SuperShowStateId = "show_super";
        public const string TransformToSuperHeroStateId = "transform_super";
        public const int DelayBeforeShowMonsterInBar = 50;
        public const int MinIconForHeroWinMoving = 4;
        public const int TimeForMovingClashIcons = 500;
        /// <summary>
        /// GetPizeMultipliers uses this as the width of each progressive's block of checkpoint ids.
        /// </summary>
        public const int MaxMonstersAmountInStack = 15;
        public const string HighlightHeroSetIdPattern = "HighlightHeroSetId_reel_{0}";
        public const string HeroHighlightIdPattern = "shine_{0}";

        public const string ShowClashReelBg = "showClashReelBg";
        public const string ShowSuperClashReelBg = "showSuperClashReelBg";
        public const string HideClashReelBg = "hideClashReelBg";
        public const string ClashFeaturePath = "slot/popups/clash_feature/scene.object";
        public const string StaticIconsResourcePath = "slot/popups/FlyIcon/static.object";
        public const string HeroIconResourcePath = "slot/popups/clash_feature/HeroIcon/scene.object";
        public const string FlySoundPath = "slot/popups/FlyIcon/sound";

        public const string StaticIconKeyPattern = "static_key_{0}";
        
        public const string HeroClashId = "clash";
        public const string FlySoundId = "flying_sound";

        public const string HeroIconHolderId = "hero_icon_holder";
        public const string HeroLandingSoundId = "hero_landing";

        public const int DelayBeforeTotalWinUpdate = 900;

        /// <summary>
        /// Runs from the last item type down to the first, with the hero type at the end.
        /// </summary>
        public static readonly int[] ItemsPositionsPriority =
        {
            ItemTypeLast,
            ItemTypeThird,
            ItemTypeSecond,
            ItemTypeFirst,
            ItemTypeHero
        };

        public const string AddClashPrizeToWinInfo = "AddClashPrizeToWinInfo";
        public const string HeroLandingVoiceOverPattern = "hercules_landing_sound_{0}";
        public const string HeroClashVoiceOverPattern = "hercules_clash_sound_{0}";
    }
}
