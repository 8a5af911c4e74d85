/*
 * Holds the slot machine code's shared ids, resource paths, state names, server keys, composite
 * format patterns and numeric defaults as compile-time constants grouped by region. There are no
 * methods and no mutable fields. Only two properties read AppResources, on each access. Three
 * static readonly collections are built once when the type initializes. The nested classes keep
 * debug values, server feature type names and version protocol names in their own scopes, so
 * members with the same name there can hold different text. Many ids here share the same string
 * value, so a string alone cannot tell them apart.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    /// Being static, the class cannot be instantiated. Every const member is copied into each
    /// calling assembly at compile time, so changing a value only takes effect where that caller is
    /// rebuilt. The properties and static readonly fields further down are read at run time
    /// instead. Some pairs hold identical text, for example IntroId and IntroState are both
    /// "intro", and WinId and WinState are both "win". Code that compares strings against these
    /// values cannot tell such a pair apart.
    /// </summary>
    public static class CommonConstants
    {
        #region Scatter types

        /// <summary>
        /// ReSpin scatter type value
        /// </summary>
        public const string ScatterTypeRespin = "RESPIN";


        /// <summary>
        /// Line scatter type value
        /// </summary>
        public const string Line = "LINE";

        /// <summary>
        /// Free spins scatter type string value
        /// </summary>
        public const string FreeSpins = "FREE_SPINS";

        #endregion

        #region Counts of ways

        /// <summary>
        /// Ways 3x5 count
        /// </summary>
        public const int WaysCount243 = 243;
        
        public const int WaysCount576 = 576;

        public const int WaysCount1024 = 1024;

        public const int WaysCount3025 = 3025;

        #endregion

        public const int NoWinDelay = 1000;

        /// <summary>
        /// Valid zero-based indexes are 0 or greater, so -1 can never be mistaken for one. It is
        /// the same value as InvalidIconIndex.
        /// </summary>
        public const int InvalidIndex = -1;

        /// <summary>
        /// 1 leaves a product unchanged, so 250 × DefaultMultiplier stays 250. DefaultDifference is
        /// also 1.
        /// </summary>
        public const int DefaultMultiplier = 1;

        public const int DefaultDifference = 1;

        #region Win Formula Patterns

        /// <summary>
        /// Composite format string with three placeholders. Passing 20, 5 and 100 gives "20 x 5 =
        /// 100". With fewer than three arguments, string.Format throws FormatException.
        /// </summary>
        public const string WinFormulaPattern = "{0} x {1} = {2}";

        /// <summary>
        /// Four placeholders. Passing 20, 5, 2 and 200 gives "20 x 5 x 2 = 200".
        /// </summary>
        public const string WinFormulaMultipliedPattern = "{0} x {1} x {2} = {3}";

        /// <summary>
        /// Passing 100, 50, 3 and 450 gives "(100 + 50) X 3 = 450". The multiplication sign here is
        /// a capital X, while the two patterns above use lowercase x.
        /// </summary>
        public const string WinFormulaWithMultiplierPattern = "({0} + {1}) X {2} = {3}";

        #endregion

        #region Multiplier labels

        /// <summary>
        /// Big templates use a capital X and Small ones a lowercase x. Before and After set which
        /// side of the number the letter sits on. Formatting each of the four with 3 gives "X3",
        /// "3X", "x3" and "3x".
        /// </summary>
        public const string MultiplierBigBeforeTemplate = "X{0}";

        public const string MultiplierBigAfterTemplate = "{0}X";

        public const string MultiplierSmallBeforeTemplate = "x{0}";

        public const string MultiplierSmallAfterTemplate = "{0}x";

        #endregion

        /// <summary>
        /// Lowercase, unlike the upper-case server keys in the Keys region. The two styles are not
        /// interchangeable under ordinal comparison.
        /// </summary>
        public const string ValueKey = "value";

        public const int DefaultReelsJackpotProgressAnimationDuration = 1800;

        public const int DefaultForSomeCustomActionDelay = 2000;

        public const int DefaultProgressMoveDuration = 50;

        /// <summary>
        /// Scenario and round numbering both default to 0.
        /// </summary>
        public const int DefaultScenarioNumber = 0;

        public const int DefaultRoundNumber = 0;

        public const string EmptyString = "";

        /// <summary>
        /// The single quotes are literal text. Passing "config" gives "'config' can't be null!".
        /// </summary>
        public const string CantBeNullErrorPattern = "'{0}' can't be null!";

        /// <summary>
        /// Powers of ten typed as long. Tera is 10^12, which is above int.MaxValue (2,147,483,647).
        /// Because these are long, multiplying an int by them is done in long arithmetic: 5 * Giga
        /// is 5,000,000,000 with no overflow. Integer division truncates, so 2,500,000 / Mega is 2.
        /// </summary>
        public const long Kilo = 1000;

        public const long Mega = 1000000;

        public const long Giga = 1000000000;

        public const long Tera = 1000000000000;

        #region Icons constants

        /// <summary>
        /// The three regular icon indexes are 0, 1 and 2, all distinct. InvalidIconIndex is -1,
        /// which sits outside that range.
        /// </summary>
        public const int RegularBonusIconIndex = 0;

        public const int RegularScatterIconIndex = 1;

        public const int RegularWildIconIndex = 2;

        public const int InvalidIconIndex = -1;
        

        /// <summary>
        /// Formatting IconPattern with 7 gives "icon_7", and MultiEngineBlinkingIdPattern with 7
        /// and 2 gives "icon_7_2". Both start with StaticIconPrefix, so a prefix test on "icon_"
        /// matches either one.
        /// </summary>
        public const string StaticIconPrefix = "icon_";

        public const string AnimIconPrefix = "anim_";

        /// <summary>
        /// Formatting with 2 gives "wild_2", "scatter_2", "scatter_fs_2" and "bonus_2". The free
        /// spins scatter id also starts with "scatter_", so a prefix test on that text matches both
        /// scatter forms.
        /// </summary>
        public const string WildIconIdPattern = "wild_{0}";

        public const string ScatterStaticIconIdPattern = "scatter_{0}";

        public const string ScatterFsStaticIconIdPattern = "scatter_fs_{0}";

        public const string IconBonusPattern = "bonus_{0}";

        public const string IconPattern = "icon_{0}";

        public const string MultiEngineBlinkingIdPattern = "icon_{0}_{1}";

        #endregion

        #region Paths

        /// <summary>
        /// The animation ids are lowercase single words. The two Source values contain a space and
        /// start with a capital letter, so each pair is compared only with its own style.
        /// </summary>
        public const string MainAnimationId = "main";

        public const string SkipAnimationId = "skip";

        public const string SkipSource = "Skip Source";

        public const string MainSource = "Main Source";

        /// <summary>
        /// Resource paths are relative, use forward slashes and mostly end in "scene.object".
        /// </summary>
        public const string GameManiaWelcomePopupPath = "slot/popups/GMintro/scene.object";

        /// <summary>
        /// Passing 2 gives "bonus/round2/scene.object". It is the only path in this class that does
        /// not start with "slot/".
        /// </summary>
        public const string BonusRoundScenePathPattern = "bonus/round{0}/scene.object";

        public const string BgShadowPath = "slot/popups/bgShadow/scene.object";

        public const string SlotIntroPath = "slot/popups/slotIntro/scene.object";

        /// <summary>
        /// IconsPath and DeepIconsPath, and SoundsPath and DeepSoundsPath, name the same file names
        /// at two folder depths, so each pair describes two layouts.
        /// </summary>
        public const string IconsPath = "slot/icons.object";

        public const string SoundsPath = "slot/sounds.object";

        public const string DeepIconsPath = "slot/icons/icons.object";

        public const string DeepSoundsPath = "slot/sounds/sounds.object";

        public const string AnticipatorsPath = "slot/anticipators/scene.object";

        public const string RespinPath = "slot/popups/respin/scene.object";

        /// <summary>
        /// Passing 4 gives "slot/popups/superStack/icon_4/scene.object". The folder name matches
        /// IconPattern's output for the same number.
        /// </summary>
        public const string SuperStackPathPattern = "slot/popups/superStack/icon_{0}/scene.object";

        public const string RandomWildIntroPath = "slot/popups/IntroRandomWild/scene.object";

        public const string RandomWildPath = "slot/popups/randomWild/scene.object";

        public const string BetSelectionPopupPath = "slot/popups/chooseBet/scene.object";

        public const string PromoPaytablePath = "slot/popups/paytable/scene_promo.object";

        public const string FlyingCoinsResourcePath = "slot/popups/FlyCoin/scene.object";

        public const string FlyingIconsResourcePath = "slot/popups/FlyIcon/scene.object";

        /// <summary>
        /// The only path here without a ".object" extension.
        /// </summary>
        public const string FlySoundPath = "slot/popups/FlyIcon/sound";

        public const string FlyingIconsParticlesResourcePath = "slot/popups/FlyIcon/particles.object";

        public const string FlyingIconsGlowResourcePath = "slot/popups/Glow/scene.object";

        /// <summary>
        /// These four name flat files directly under the freespins folder. The Separated variants
        /// further down put each popup in its own folder with a scene.object, so the two sets
        /// describe different resource layouts.
        /// </summary>
        public const string FreeSpinsStartPopupPath = "slot/popups/freespins/start.object";

        public const string FreeSpinsRetriggerPopupPath = "slot/popups/freespins/retrigger.object";

        public const string FreeSpinsWinPopupPath = "slot/popups/freespins/win.object";

        public const string FreeSpinsLosePopupPath = "slot/popups/freespins/lose.object";

        public const string FreeSpinsCounterPopupPath = "slot/popups/freespins/counter/scene.object";
        
        public const string RoamingWildPath = "slot/popups/RoamingWild/scene.object";

        public const string FreeSpinsStartSeparatedPopupPath = "slot/popups/freespins/start/scene.object";

        public const string FreeSpinsRetriggerSeparatedPopupPath = "slot/popups/freespins/retrigger/scene.object";

        public const string FreeSpinsEndWinSeparatedPopupPath = "slot/popups/freespins/win/scene.object";

        public const string FreeSpinsEndLoseSeparatedPopupPath = "slot/popups/freespins/lose/scene.object";

        public const string MiniGameResourcePath = "slot/popups/scatter/miniGameV3/scene.object";

        /// <summary>
        /// The "jackPotWin" folder here has a capital P, while ReelsJackpotWinPopupPathPattern uses
        /// "jackpotWin". Lookups that compare with case treat them as different folders. Passing 2
        /// to the next template gives "slot/popups/jackPotWin/jackpot2.object".
        /// </summary>
        public const string MultiJackpotPopupPath = "slot/popups/jackPotWin/scene.object";
        
        public const string JackpotPopupPathTemplate = "slot/popups/jackPotWin/jackpot{0}.object";

        /// <summary>
        /// Passing 2 gives "slot/popups/jackpotWin/scene_2.object". The coin grab and free spins
        /// patterns below fill in the same way under their CG and FS folders.
        /// </summary>
        public const string ReelsJackpotWinPopupPathPattern = "slot/popups/jackpotWin/scene_{0}.object";

        public const string CoinGrabJackpotWinPopupPathPattern = "slot/popups/CG/jackpotWin/scene_{0}.object";

        public const string FreeSpinsJackpotWinPopupPathPattern = "slot/popups/FS/jackpotWin/scene_{0}.object";

        public const string BonusProgressPopupPath = "slot/popups/bonusMaps/scene.object";
        
        public const string BackgroundSoundPath = "slot/sounds/background/scene.object";

        public const string LastIconInRowAnticipationResourcePath = "slot/popups/lastIconInRowAnticipation/scene.object";

        public const string LockProgressBarPath  = "slot/popups/LockProgressBar/scene.object";

        public const string ProgressiveMeterPath = "slot/popups/progressBar/scene.object";

        #endregion

        #region Resources base        

        public const string RootScene = "RootScene";

        #endregion

        #region Animation

        /// <summary>
        /// These ids repeat the text of several state names further down. IntroId equals
        /// IntroState, AnimId equals AnimState, WinId equals WinState, and GameId equals GameState.
        /// </summary>
        public const string IntroId = "intro";

        public const string RepeatedAnimName = "repeated";

        public const string AnimId = "anim";

        public const string WinId = "win";

        public const string WildId = "wild";

        public const string GameId = "game";
        #endregion

        #region Background resources

        /// <summary>
        /// ReelBgId is "reel_bg" and ReelBgIdV3 is "reels_bg"; they differ by one letter.
        /// Formatting ReelsBgStateNamePattern with 2 gives "reels_bg_2", which starts with the V3
        /// id and not with ReelBgId.
        /// </summary>
        public const string ReelBgId = "reel_bg";

        public const string SlotBgId = "slot_bg";

        public const string SlotWaysId = "ways";

        public const string BgId = "bg";

        public const string FakeBgId = "bg_fake";

        public const string ReelBgIdV3 = "reels_bg";

        public const string SlotBgIdV3 = "fullscreen";

        public const string ReelsBgStateNamePattern = "reels_bg_{0}";

        public const string SlotBgStateNamePattern = "game_bg_{0}";


        #endregion

        #region Holders

        /// <summary>
        /// Holder ids are lowercase with underscores. FeatureHolderPattern with 2 gives
        /// "holder_feature_2", which starts with FeatureHolderId.
        /// </summary>
        public const string IconsHolderId = "icons_holder";

        public const string LinesHolderId = "lines_holder";

        public const string AnimIconsHolderId = "anim_icons_holder";

        public const string NudgingHolderId = "holder_nudging";

        public const string SlotStartId = "slot_start";

        public const string SlotEndtId = "slot_end";

        public const string FeatureHolderId = "holder_feature";

        public const string FeatureHolderPattern = "holder_feature_{0}";

        public const string ProgressHolderId = "progress_holder";

        public const string AnticipatorsHolderId = "anticipators_holder";

        public const string JackpotAnticipatorsHolderId = "jackpot_anticipators_holder";

        public const string AnticipatorsBackgroundHolderId = "anticipators_background_holder";

        public const string FeatureTopHolderId = "holder_featureTop";

        public const string JackpotHolderId = "jackpot_holder";
        #endregion

        #region Text

        /// <summary>
        /// Passing 3 gives "item_txt_3". The plain DynamicTextId has no number.
        /// </summary>
        public const string DynamicTextId = "dynamic_txt";

        public const string ItemTextPattern = "item_txt_{0}";

        #endregion

        #region Different fields

        public const string StartAnimId = "startAnim";

        public const string UpdateTextSetId = "updateTextSetId";

        public const string RandomWildPattern = "randomWild_{0}";

        public const string WildRenderTargetId = "wild_render";

        public const string WinRenderTargetId = "win_render";
        
        public const string TimerActionId = "timer_action";

        #endregion

        #region Sounds

        public const string SoundBgId = "sound_bg";

        public const string SoundClickId = "sound_click";

        /// <summary>
        /// Passing 2 gives "general_win_2", and the free spins pattern gives
        /// "general_win_free_spin_2". Both start with "general_win_", while GeneralWinRsSoundId is
        /// the bare "general_win".
        /// </summary>
        public const string GeneralWinSoundPattern = "general_win_{0}";

        public const string FsGeneralWinSoundPattern = "general_win_free_spin_{0}";

        public const string FsGeneralWinSoundId = "general_win_free_spin";

        public const string SoundWinId = "sound_win";

        public const string SoundLoseId = "sound_lose";

        public const string SoundDimId = "sound_dim";

        public const string SoundWildId = "sound_wild";

        public const string SoundAnimId = "sound_anim";

        public const string SoundBellId = "sound_bell";

        public const string ExpandingWildSoundId = "sound_expandingWild";

        public const string ShadowId = "shadow";

        public const string PoolJackpotPattern = "pools_{0}";

        /// <summary>
        /// No separator before the number: passing 3 gives "sound_fsVo3", which is SoundScatter
        /// followed by "3".
        /// </summary>
        public const string ScatterMultiplierSoundIdPattern = "sound_fsVo{0}";

        public const string SoundScatter = "sound_fsVo";

        #endregion

        #region Other

        /// <summary>
        /// Passing 1 gives "win_1", "item_1" and "button_1". Button ids elsewhere use the "btn_"
        /// prefix, so these patterns produce a different family of names.
        /// </summary>
        public const string WinIdPattern = "win_{0}";

        public const string ItemIdPattern = "item_{0}";

        public const string ButtonIdPattern = "button_{0}";

        public const string BackToGameButtonId = "btn_backToGame";

        public const string BackButtonId = "btn_back";

        public const string StartButtonId = "btn_start";

        public const string ShareCheckBoxId = "ckx_share";

        public const string TotalWinId = "txt_totalWin";

        public const string TxtWinId = "txt_win";

        public const string FormulaTextId = "txt_formulaText";

        public const string FreeSpinCountText = "txt_freeSpins";

        public const string FreeSpinCountTextPattern = "txt_freeSpins_{0}";

        public const string TextPattern = "text_{0}";

        public const string TxtMultiplierId = "txt_multiplier";

        public const string TxtMultiplierPattern = "txt_multiplier_{0}";

        public const string TxtId = "txt";

        public const string TxtIdPattern = "txt_{0}";

        public const string RenderTargetIdPattern = "render_{0}";

        public const string RenderTargetNodeWinPattern = "render_win_{0}";

        public const string RenderTextureNodeWinPattern = "_render_win_{0}";

        public const string BackgroundId = "background";

        public const string BackgroundIdPattern = "background_anticipator_{0}";

        /// <summary>
        /// Uses placeholders {0} and {2} but not {1}. string.Format therefore needs at least three
        /// arguments and ignores the second: ("a", "x", 4) gives "background_anticipator_a_reel_4".
        /// The game field pattern below takes the same three arguments and uses all of them.
        /// HightLightIdByReelPattern follows the same {0} and {2} rule.
        /// </summary>
        public const string BackgroundIdByReelPattern = "background_anticipator_{0}_reel_{2}";

        public const string BackgroundIdByGameFieldReelPattern = "background_anticipator_{0}_gameField_{1}_reel_{2}";

        public const string HightLightIdPattern = "hightLight_anticipator_{0}";

        public const string HightLightIdByReelPattern = "hightLight_anticipator_{0}_reel_{2}";

        /// <summary>
        /// FreeSpinsIndicatorId has the same text as ProgressiveMeterFlyPlaceId ("indicator").
        /// FreeSpinCounterId has the same text as FsCounterId ("fs_counter").
        /// </summary>
        public const string FreeSpinsReelsId = "free_spins_reels";

        public const string FreeSpinsIndicatorId = "indicator";

        public const string FreeSpinCounterHolderId = "fs_indicator";

        public const string FreeSpinCounterId = "fs_counter";

        public const string FreeSpinRemainingId = "free_spin_s";

        public const string FreeSpinsIndicatorCountTxtId = "txt_spins";

        /// <summary>
        /// Here the second argument supplies the reel number: (1, 4) gives
        /// "sound_anticipator_1_reel_4". The background and highlight patterns above take the reel
        /// from the third argument instead.
        /// </summary>
        public const string SoundAnticipationByReelPattern = "sound_anticipator_{0}_reel_{1}";

        /// <summary>
        /// Only {2} and {3} appear, so four arguments are required and the first two are ignored.
        /// (a, b, 4, 9) gives "twink_reel_4_iconid_9". With three or fewer arguments, string.Format
        /// throws FormatException.
        /// </summary>
        public const string TwinkAnticipatorPattern = "twink_reel_{2}_iconid_{3}";

        public const string SpinButtonId = "spin_button";

        public const string FsCounterId = "fs_counter";

        public const string MaxBetTooltipId = "max_bet_tooltip";

        public const string TooltipId = "tooltip";

        public const string TooltipTouchAreaId = "tooltipToucharea";

        public const string TooltipSlotoBattlesId = "tooltipSlotoBattlesStart";

        public const string TooltipShowSlotoBattles = "tooltipShowSlotoBattles";

        public const string SlotoBattlesTooltipId = "ToolTip_slotoBattl";

        public const string AnticipatorBgId = "anticipator_bg";

        public const string TimerId = "timer";

        public const string IconId = "icon";

        public const string IconRtId = "iconRt";

        public const string RenderId = "render";

        public const string ItemsId = "items";

        public const string PagesId = "pages";

        /// <summary>
        /// Passing 3 gives "pin_3". PinItemPattern gives "pin_item_3", which also starts with
        /// "pin_".
        /// </summary>
        public const string PinIdPattern = "pin_{0}";

        public const string ReelsJackpotPattern = "txt_jackpot_{0}";

        public const string PaytableBonusTextPattern = "txt_bonus_{0}";

        public const string PaytableIconIdPattern = "icon_id_{0}";

        public const string PaytableIconPrizeIdPattern = "prize_{0}";

        public const string UpRenderTargetId = "up_render";

        /// <summary>
        /// No separator: passing 2 gives "slot2".
        /// </summary>
        public const string SlotPatternId = "slot{0}";

        public const string PinItemPattern = "pin_item_{0}";

        public const string PicksLeftId = "picks";

        public const string PicksLeftTextId = "txt_picks";

        public const string ProgressiveMeterProgressPanelId = "progress_panel";

        public const string ProgressiveMeterProgressBarlId = "progress_bar";

        public const string ShimmerId                       = "shimmer";

        public const string ProgressiveMeterFlyPlaceId = "indicator";

        public const string ProgressiveMeterEndBarId = "bar_end";

        /// <summary>
        /// Passing 2 gives "bar_end2", with no underscore between the base id and the number.
        /// </summary>
        public const string ProgressiveMeterEndBarPattern = "bar_end{0}";

        public const string ProgressiveMeterFlyPlaceSoundId = "sound_progressive";

        public const string ProgressiveMeterFilledSoundId = "sound_progressVo";

        /// <summary>
        /// Count and delay are plain ints with no unit shown here.
        /// </summary>
        public const int NumberOfProgressVoSounds = 4;
        
        public const int DelayAfterProgressVo = 2800;

        public const string LockProgressiveBarId = "lockProgressiveBar";

        public const string ProgressiveBarId = "progressiveBar";

        public const string ProgressiveBarSoundsId = "progressiveBarSounds";

        #endregion

        #region Anticipation

        /// <summary>
        /// Only the last part varies. The "1" is literal text, so passing 3 gives
        /// "anticipation_sound_1_3".
        /// </summary>
        public const string AnticipationSoundTemplate = "anticipation_sound_1_{0}";

        /// <summary>
        /// Arguments are separated by spaces. Passing 2 and 1 gives "Anticipation Stop Sound Set Id
        /// 2 1".
        /// </summary>
        public const string AnticipationStopSoundSetIdPattern = "Anticipation Stop Sound Set Id {0} {1}";

        /// <summary>
        /// Passing 2 and 0 gives "reel2_line0".
        /// </summary>
        public const string PositionPattern = "reel{0}_line{1}";

        #endregion

        #region PinApproch

        public const string LogoAnimId = "logo_anim";


        #endregion

        #region Paytables

        public const string BtnRulesPromoId = "btn_rules_gm";

        #endregion

        #region GameManiaFeature

        public const string UnlockJackpotButtonId = "unlock";

        public const string UnlockerSoundId = "unlocker_sound";

        public const string LockerSoundId = "locker_sound";

        /// <summary>
        /// Formatting with "feature" gives "holder_feature", which is the same text as
        /// FeatureHolderId. HolderPattern2 with a and b gives "holder_a_b".
        /// </summary>
        public const string HolderPattern = "holder_{0}";

        public const string HolderPattern2 = "holder_{0}_{1}";

        public const string MedalCollectedSoundId = "medal_collected_sound";

        public const string MedalExplorerDialog = "medals_explorer_dialog";
        #endregion

        public const string ButtonInfoId = "btn_info";

        public const string RulesInfoId = "rules_info";

        public const string InfoId = "info";

        public const string BtnId = "btn";

        public const string ExpandingWildAnimationLinePattern = "line_{0}";

        #region UnifiedMachines

        /// <summary>
        /// PascalCase names without separators. WheelPattern with 1 gives "wheel1".
        /// </summary>
        public const string ReelScene = "ReelScene";
        public const string FeatureTopMost = "FeatureTopMost";
        public const string FeatureResource = "FeatureResource";
        public const string WheelPattern = "wheel{0}";

        #endregion

        /// <summary>
        /// "btn_spin" and SpinButtonId's "spin_button" are different strings, so they are separate
        /// ids.
        /// </summary>
        public const string BtnSpinId = "btn_spin";

        #region RowAnticipation
        /// <summary>
        /// The same text as the folder segment in LastIconInRowAnticipationResourcePath.
        /// </summary>
        public const string RowAnticipationId = "lastIconInRowAnticipation";

        public const string RowAnticipationSoundId = "missing_row_highlight";
        #endregion

        #region RepeatWinFeature

        public const string RepeatWinTextId = "txt_repeat_win";

        public const string StartFeatureSoundId = "coin_grab_start";

        #endregion

        public const string YesButtonId = "yes_btn";

        public const string NoButtonId = "no_btn";

        public const string GemsPopupId = "gem_popup";

        public const string GemsButtonId = "btn_gem";

        #region Common state names

        /// <summary>
        /// State names are lowercase. The Pattern forms append an argument with no separator unless
        /// one is written in, so StaticStatePattern with 0 gives "static0", the same as
        /// StickyStaticState.
        /// </summary>
        public const string IntroState = "intro";

        public const string OutroState = "outro";

        public const string AnimState = "anim";

        /// <summary>
        /// Passing 2 gives "anim_down_2", and the delay variant gives "anim_down_2_delay". The
        /// delayed name always begins with the plain one.
        /// </summary>
        public const string AnimDownStatePattern = "anim_down_{0}";

        public const string AnimDownWithDelayStatePattern = "anim_down_{0}_delay";

        public const string AnimUpStatePattern = "anim_up_{0}";

        public const string AnimUpWithDelayStatePattern = "anim_up_{0}_delay";

        public const string AnimEndState = "anim_end";

        public const string DefaultState = "default";

        public const string EmptyState = "empty";

        public const string AppearState = "appear";

        public const string ShowState = "show";

        public const string CycleState = "cycle";

        public const string HideState = "hide";

        public const string PlayState = "play";

        public const string StopSoundState = "stop_sound";

        public const string StartState = "start";

        public const string EndState = "end";

        public const string StopState = "stop";

        public const string PauseState = "pause";

        public const string StaticState = "static";

        public const string StaticStatePattern = "static{0}";

        public const string WinState = "win";

        public const string LoseState = "lose";

        public const string LoseStatePattern = "lose{0}";

        public const string DimState = "dim";

        public const string DimmedState = "dimmed";

        public const string WinDimState = "win_dim";

        public const string WinAllState = "win_all";

        /// <summary>
        /// Passing 1 gives "win1". "win", "win_dim", "win_all" and WinStatePattern's outputs all
        /// start with "win", so a prefix test on "win" does not separate them.
        /// </summary>
        public const string WinStatePattern = "win{0}";

        public const string DimStatePattern = "dim{0}";

        public const string ShowStatePattern = "show{0}";

        public const string AnimStatePattern = "anim{0}";

        public const string UpStatePattern = "up{0}";

        public const string InState = "in";

        public const string OutState = "out";

        public const string FadeOutState = "fade_out";

        public const string FadeInState = "fade_in";

        public const string OnState = "on";

        public const string OffState = "off";

        public const string TwinkState = "twink";

        public const string UpState = "up";

        public const string FsState = "fs";

        public const string RegularState = "regular";

        public const string DisState = "dis";

        public const string IdleState = "idle";

        public const string IdleStatePattern = "idle{0}";

        public const string FlyState = "fly";

        public const string FlyStatePattern = "fly{0}";

        /// <summary>
        /// Passing 3 and 5 gives "3x5", with a lowercase x.
        /// </summary>
        public const string SuperStackStatePattern = "{0}x{1}";

        public const string WildState = "wild";

        public const string MoveState = "move";

        public const string PlayStatePattern = "play{0}";

        public const string MultiplierStatePattern = "multiplier_{0}";

        /// <summary>
        /// Passing 2 and 3 gives "multiplier_2_3". The single-argument pattern gives
        /// "multiplier_2".
        /// </summary>
        public const string MultiplierStatePattern2 = "multiplier_{0}_{1}";

        public const string ActivateAnimState = "activate_anim";

        public const string DeactivateAnimState = "deactivate_anim";

        public const string SoundWinState = "sound_win";

        /// <summary>
        /// The digits are literal text in the names: "sound_100", "sound_100to50" and
        /// "sound_50to100".
        /// </summary>
        public const string SoundToFullVolState = "sound_100";

        public const string SoundFullToHalfVolState = "sound_100to50";

        public const string SoundHalfToFullVolState = "sound_50to100";

        public const string SoundStopState = "sound_stop";

        public const string SoundMuteState = "sound_mute";

        public const string SoundLowState = "low_sound";

        public const string GameState = "game";

        public const string GlowState = "glow";

        public const string ScaleState = "scale";

        public const string TransitionState = "transition";

        public const string CloseState = "close";

        public const string OpenState = "open";

        public const string ChangeState = "change";

        /// <summary>
        /// Passing 1 and 2 gives "item_1_2", which begins with ItemIdPattern's output for 1.
        /// </summary>
        public const string ItemPositionPattern = "item_{0}_{1}";

        #endregion

        /// <summary>
        /// Lowercase mode keys. RegularModeKey has the same text as RegularState. FreespinsModeKey
        /// differs from the FreeSpinsModeKey member further down only in the case of its name, and
        /// C# treats the two names as distinct. Their values also differ: "freespins" versus
        /// "FREE_SPINS_MODE_ID".
        /// </summary>
        public const string RegularModeKey = "regular";
        public const string FreespinsModeKey = "freespins";
        public const string RespinsModeKey = "respins";

        #region Known user feature ids

        /// <summary>
        /// Feature ids mix spaced words such as "Random Wild" with PascalCase words, and must be
        /// matched exactly as written.
        /// </summary>
        public const string RandomWildFeatureId = "Random Wild";

        public const string FastCashFeatureId = "Fast Cash";

        public const string ProgressiveFeatureId = "Progressive";

        public const string WildReelFeatureId = "Wild Reel";

        public const string BottomPanelTotalWinId = "WinValueTxt";

        public const string MysterySymbolFeatureId = "Mystery Symbol";

        public const string WinLinesFeatureId = "Win Lines";

        public const string RespinFeatureId = "Respin";

        public const string ReelsJackpotFeatureId = "Reels Jackpot";

        public const string JackpotIndicationFeatureId = "JackpotIndication";

        public const string ReelsJackpotShowPopupFeatureId = "ReelsJackpotShowPopupFeature";

        public const string MultiJackpotFeatureId = "MultiJackpot";

        public const string StickyWildFeatureId = "StickyWildFeature";

        public const string SuperStackFeatureId = "Super Stack Feature";

        public const string FlyCoinFeatureId = "FlyCoinFeature";

        public const string FlyIconFeatureId = "FlyIconFeature";

        public const string NudgingWildFeatureId = "NudgingWildFeature";

        public const string ExpandingWildFeatureId = "ExpandingWildFeature";

        public const string IconReplacementFeatureId = "IconReplacementFeature";

        public const string ProgressiveMeterFeatureId = "ProgressiveMeterFeatureId";

        public const string AnticipationFeatureId = "AnticipationFeature";

        public const string RoamingWildFeatureSetId = "RoamingWildFeatureSetId";

        public const string StickyIconStickOnFeatureId = "StickyIconStickOnFeature";

        public const string IconsDrawIdChangeFeatureId = "IconsDrawIdChangeFeature";

        public const string IconAnimationFeatureId = "IconAnimationFeature";

        public const string RepeatWinFeatureId = "RepeatWin";

        public const string TransitionFeatureId = "TransitionFeature";

        public const string LastIconInRowAnticipationFeatureId = "LastIconInRowAnticipationFeature";
        
        public const string OpenProgressMapFeatureId = "OpenProgressMapFeature";

        public const string JackpotWinAnticipationFeatureId = "JackpotWinAnticipationFeature";
        #endregion

        /// <summary>
        /// Set ids are space-separated words. ResetByIdSetIdPattern with 4 gives "Reset by id Set
        /// 4".
        /// </summary>
        public const string AnimSetId = "Anim Set";

        public const string ReplaceIconsBeforeReelStopSetId = "Replace Icons Before Reel Stop Set";

        public const string GlowSetId = "Glow Set";

        public const string StartSetId = "Start Set";

        public const string StopSetId = "Stop Set";

        public const string PrepareSetId = "Prepare animation";

        public const string RecoverySetId = "Recovery Set";

        public const string BeginSetId = "Begin Set";

        public const string IntroSetId = "Intro Set";

        public const string RetriggerSetId = "Retrigger Set";

        public const string EndSetId = "End Set";

        public const string UpdateSetId = "Update Set";

        public const string ShowSetId = "Show Set";

        public const string HideSetId = "Hide Set";

        public const string ResetSetId = "Reset Set";

        public const string PlaySetId = "Play Set";

        public const string ReplaceSetId = "Replace Set";

        public const string StickOnSetId = "Stick On Set";

        public const string TransparentIconSetId = "Transparent Icon Set";

        public const string ResetByIdSetIdPattern = "Reset by id Set {0}";

        #region Win Lines feature

        public const string WaitForChannelStopSetId = "WaitForChannelStop";

        public const string GeneralWinLinesSetId = "General win lines Set";

        public const string AllWinLinesAnimationSetId = "All win lines animation Set";

        public const string AllWinLinesSoundSetId = "All win lines sound Set";

        public const string RepeatedPerWinLineSilentAnimationSetId = "Repeated per win line silent animation Set";

        public const string UnrepeatedPerWinLineSilentAnimationSetId = "Unrepeated per win line silent animation Set";

        public const string PerWinLineAnimationWithSoundsSetId = "Per win line animation with sounds Set";

        public const string PerWinLineSilentAnimationSetId = "Per win line silent animation Set";

        public const string PerWinLineWithoutSpecialIconsAnimationSetId = "Per win line without special icons animation Set";

        public const string SpecialIconsWinLineAnimationSetId = "Special icons win line animation Set";

        public const string FastCashWinLineAnimationSetId = "FastCash win line animation Set";

        #endregion

        public const string CustomIconsAnimationWithSoundSetId = "Custom Icons Animation With Sound Set";

        /// <summary>
        /// Passing 2 and 1 gives "Anticipation On Bounce Each Reel Anim Set Id 2 1". The on-stop
        /// pattern below differs only in its middle words.
        /// </summary>
        public const string AnticipationOnBounceAnimSetIdPattern = "Anticipation On Bounce Each Reel Anim Set Id {0} {1}";

        public const string AnticipationOnStopAnimSetIdPattern = "Anticipation On Reel Stopped Each Reel Anim Set Id {0} {1}";

        #region Emotions

        /// <summary>
        /// Passing 2 gives "emotion_progress_2". DefaultEmotionWinMultiplier is an int, 3.
        /// </summary>
        public const string Emotions = "emotion";

        public const string EmotionsProgressPattern = "emotion_progress_{0}";

        public const string RandomVoice = "randomVoice";

        public const int DefaultEmotionWinMultiplier = 3;

        #endregion

        #region Sound Ids

        /// <summary>
        /// "general_win_fs" differs from FsGeneralWinSoundId's "general_win_free_spin".
        /// GeneralWinRsSoundId is the bare "general_win".
        /// </summary>
        public const string GeneralWinFsSoundId = "general_win_fs";

        public const string GeneralWinRsSoundId = "general_win";

        public const string RegularSpinsBgSoundId = "reels_spin";

        public const string FreeSpinsBgSoundId = "reels_free_spin";

        public const string RespinSoundId = "respin";

        public const string FeatureSoundId = "sound_feature";

        public const string SoundIntroId = "sound_intro";

        public const string SoundUpgradeId = "sound_upgrade";

        public const string WelcomeSoundId = "welcome_sound";

        /// <summary>
        /// Passing 2 gives "sound_win2", which starts with SoundWinId and SoundWinState, both
        /// "sound_win".
        /// </summary>
        public const string SoundWinPattern = "sound_win{0}";

        public const string SoundClickPattern = "sound_click{0}";

        public const string SoundBeforeId = "sound_before";

        public const string SoundAfterId = "sound_after";

        #endregion

        #region Event ids

        
        /// <summary>
        /// Event id values do not always match member names. EnableBottomPanelBlocksEventId holds
        /// "EnableButtonEventId", which is a different string from EnableBottomPanelEventId's
        /// "EnableBottomPanelEvent", so the two are separate ids.
        /// </summary>
        public const string ShowWelcomeGameManiaPopupEventId = "ShowWelcomeGameManiaPopupEvent";

        public const string SlotInitEventId = "SlotInitEvent";

        public const string SlotCompletingEventId = "SlotCompletingEvent";

        public const string AddInitAnimationsEventId = "AddInitAnimationsEvent";

        public const string MinigameStartedEventId = "MinigameStartedEvent";

        public const string MinigameEndedEventId = "MinigameEndedEvent";

        public const string MakeRequestExitedEventId = "MakeRequestExitedEvent";

        public const string ShowFreeSpinsIndicatorEventId = "ShowFreeSpinsIndicator";

        public const string HideFreeSpinsIndicatorEventId = "HideFreeSpinsIndicator";

        public const string AddFreeSpinsEvent = "AddFreeSpinsEvent";

        public const string EnableBottomPanelBlocksEventId = "EnableButtonEventId";

        public const string DisableBottomPanelBlocksEventId = "DisableButtonEventId";

        public const string ReelsJackpotShowPopupEventId = "ReelsJackpotShowPopupEvent";

        public const string RemoveExternalIconsEventId = "RemoveExternalIconsEvent";

        public const string ResumeBackgroundSound = "ResumeBackgroundSound";

        public const string PauseBackgroundSound = "PauseBackgroundSound";

        public const string StartFreeSpinAfterClosedWelcomePopupEventId = "StartFreeSpinAfterClosedWelcomePopup";

        public const string RestartJackpotCountersEventId = "RestartJackpotCountersEvent";

        public const string UpdateJackpotCountersEventId = "UpdateJackpotCountersEvent";

        public const string JackpotWonCountersEventId = "JackpotWonCountersEvent";

        public const string ClearAllDrawableLinesEventId = "ClearAllDrawableLinesEvent";

        public const string ShowBuyCoinsPopupEventId = "ShowBuyCoinsPopupEvent";

        public const string EnableBottomPanelEventId = "EnableBottomPanelEvent";

        public const string DisableBottomPanelEventId = "DisableBottomPanelEvent";

        public const string EnableSkipButtonEventId = "EnableSkipButtonEvent";

        public const string DisableSkipButtonEventId = "DisableSkipButtonEvent";

        public const string EnableMaxBetSpinEventId = "EnableMaxBetSpin";

        public const string BetRangeSelectedIndexChangedEventId = "BetRangeSelectedIndexChangedEvent";

        public const string BonusGameEndedEventId = "BonusGameEndedEvent";

        public const string MiniGameCoreEndedEventId = "MiniGameCoreEndedEventId";

        public const string InitBetRangeSelectedIndexEventId = "InitBetRangeSelectedIndexEvent";

        public const string FlyWildEventId = "FlyWildAnimationEventId";

        public const string ProgressiveMeterEnableEventId = "ProgressiveMeterEnableEventId";

        public const string ProgressiveMeterDisableEventId = "ProgressiveMeterDisableEventId";

        public const string MultiJackpotShowPopupEventId = "MultiJackpotShowPopupEvent";

        public const string PlayLowBgSoundId = "PlayLowBgSoundId";

        public const string PlayHighBgSoundId = "PlayHighBgSoundId";

        public const string CloseMachinePopupEventId = "CloseMachinePopupEventId";

        public const string HideIconOnReelEventId = "HideIconOnReelEventId";

        public const string ShowIconOnReelEventId = "ShowIconOnReelEventId";

        public const string RebuildAllFeaturesEventId = "RebuildAllFeatures";

        public const string EndFsPopupOpenedEventId = "EndFsPopupOpenedEventId";

        public const string MedalsUpdateEventId = "MedalsUpdateEvent";

        public const string SwitchEngineEventId = "SwitchEngineEvent";

        public const string ProgressShowBarSplashEventId = "ProgressiveBarSplash";

        public const string ProgressHasBeenResetedEventId = "ProgressReseted";

        public const string ChangeMeritsPositionEventId = "ChangeMeritsPosition";

        #endregion

        #region Action names

        public const string ReelStopedActionName = "ReelStoped";

        public const string SlotsStopedActionName = "SlotsStoped";

        #endregion



        #region Keys

        /// <summary>
        /// Upper-case server keys. CheckPointType equals FeatureType.Checkpoint, and FreeSpinsKey
        /// equals FreeSpins. The last two keys use PascalCase instead.
        /// </summary>
        public const string IsActiveKey = "IS_ACTIVE";

        public const string NextActiveKey = "NEXT_ACTIVE";

        public const string ProgressKey = "PROGRESS";

        public const string PrizePoolKey = "PRIZE_POOL";

        public const string ProgressSizeKey = "PROGRESS_SIZE";

        public const string TotalBetAmountKey = "TOTAL_BETS_AMOUNT";

        public const string TotalBetSpinAmountKey = "TOTAL_SPINS_AMOUNT";

        public const string CheckPointType = "CHECKPOINT";

        public const string BonusTriggerValue = "START_MINI_GAME_AND_COLLECT_COINS_PRIZE_POOL";

        public const string CurrentValue = "CURRENT";

        public const string TotalValue = "TOTAL";

        public const string GameFields = "GAME_FIELDS";

        public const string CoinsValue = "COINS";

        public const string EntityValue = "ENTITY";

        public const string BetIdKey = "BET_ID";
        public const string MultiplierKey = "MULTIPLIER";
        public const string FreeSpinsKey = "FREE_SPINS";
        public const string PositionsKey = "POSITIONS";
        public const string JackpotIdKey = "JACKPOT_ID";
        public const string IconKey = "ICON";
        public const string PositionKey = "POSITION";
        public const string IconsKey = "ICONS";
        public const string FreeSpinsModeKey = "FREE_SPINS_MODE_ID";
        public const string FreeSpinsInitialWinKey = "FREE_SPINS_INIT_WIN_AMOUNT";
        public const string RespinsModeIdKey = "RESPINS_MODE_ID";
        public const string RespinsInitialWinKey = "RESPINS_INIT_WIN_AMOUNT";
        public const string ReplacingIconIndexesParamsBuilderKey = "ReplacingIconIndexes";

        public const string SelectedBetRangeIndexKey = "SelectedBetRangeIndex";

        #endregion

        #region Channels

        /// <summary>
        /// Channel ids are PascalCase. WaitFlyAsyncAnimSetId sits in this region but holds
        /// "WaitFlyAsync".
        /// </summary>
        public const string InitChannelId = "InitChannel";

        public const string ProgressiveMeterChannelId = "ProgressiveMeterChannel";

        public const string FlyChanellId = "FlyChanellId";

        public const string WaitFlyAsyncAnimSetId = "WaitFlyAsync";

        public const string AnticipationChannelId = "AnticipationChannel";

        public const string JackpotIndicationChannelId = "JackpotIndicationChannel";

        public const string TransitionChannelId = "TransitionChannel";

        public const string MedalUpdateChannelId = "MedalUpdateChannel";

        #endregion

        #region Line config builders

        public const string FreeSpinLineConfigBuilderId = "FreeSpinLineConfigBuilder";

        public const string RegularSpinLineConfigBuilderId = "RegularSpinLineConfigBuilder";

        public const string RegularSpinWithWildLineConfigBuilderId = "RegularSpinWithWildLineConfigBuilder";

        public const string FreeSpinWithWildLineConfigBuilderId = "FreeSpinWithWildLineConfigBuilder";

        #endregion

        #region Functions

        /// <summary>
        /// Function names are space-separated phrases and are matched exactly, spaces included.
        /// </summary>
        public const string StopHighlightFuncName = "Do Stop Highlight";

        public const string DelayBeforeStartReelFuncName = "Delay Before Start Reel";

        public const string StartReelFuncName = "Do Start Reel";

        public const string WaitReelAcceleratedFuncName = "Wait Reel Accelerated";

        public const string DelayAfterAcceleratedReelFuncName = "Delay After Accelerated Reel";

        public const string PreviousReelStopFuncName = "On Previous Reel Stopped";

        public const string DelayStopReelFuncName = "Delay Stop Reel";

        public const string StopReelFuncName = "Do Stop Reel";

        public const string WaitReelDirectionChangedFuncName = "Wait For Reel Direction Changed";

        public const string StopReelSoundsFuncName = "Stop Reel Sounds";

        public const string WaitReelStoppedFuncName = "Wait For Reel Stopped";

        public const string HighlightFuncName = "Do Highlight";

        public const string StopCurrentReelAnticipationFuncName = "Do Stop Current Reel Anticipation";

        public const string BlinkIconsFuncName = "Do Blink Icons";

        public const string DelayStoppedReelFuncName = "Delay After Stopped Reel";
        #endregion

        #region Exceptions messages

        public const string IncorrectReelEventTrigger = "Incorrect ReelEventTrigger. Please configure it properly";

        #endregion


        #region Start Bet choice

        /// <summary>
        /// Passing 2 to FreeSpinModeButtonPatternId gives "fs_mode_2".
        /// </summary>
        public const string GoldSymbolsPanelId = "plank";

        public const string OpenBetSelectorBtn = "btn_popup";

        public const string ShowStartBetChoosePopupEventId = "ShowStartBetChoosePopupEvent";

        public const string EnableInfoButtonId = "EnableInfoButtonId";

        public const string FreeSpinModePanelId = "fs_mode_panel";

        public const string FreeSpinModeButtonPatternId = "fs_mode_{0}";
        #endregion


        /// <summary>
        /// Passing 1 gives "frame1" and "btn_pack1", with no separator, but "txt_bet_1" keeps one.
        /// </summary>
        public const string FramePatternId = "frame{0}";

        public const string ProgressionSound = "progression";

        public const string ButtonRenderTargetId = "upRender";

        public const string BtnPackPatternId = "btn_pack{0}";

        public const string BetChooseTxtPatternId = "txt_bet_{0}";

        public const string PickSoundId = "sound_pick";

        public const string ProgressToolTipId = "tooltip_proggres";

        public const string DecreaseToolTipId = "tooltip_decreas";

        public const string IncreaseToolTipId = "tooltip_increase";

        #region LockProgress Feature

        public const string LockProgressResourcePath  = "slot/popups/LockProgressMaps/scene.object";

        public const string LockProgressButtonMapId   = "btn_map";

        /// <summary>
        /// The locked and unlocked bet range ids are the ints 0 and 1.
        /// </summary>
        public const int LockProgressLockBetRangeId = 0;

        public const int LockProgressUnlockedBetRangeId = 1;

        #endregion //LockProgress Feature

        #region JackpotIndication

        public const string TooltipShowActivetedJackpotEventId = "TooltipShowActivetedJackpotEvent";

        public const string TooltipHideActivetedJackpotEventId = "TooltipHideActivetedJackpotEvent";

        public const string DeactivetedJackpotEventId = "DeactivetedJackpotEvent";

        #endregion

        public const string LockHolderId = "lock_holder";

        #region Fly icon
        /// <summary>
        /// The "progressbar" segment is all lowercase, while ProgressiveMeterPath uses
        /// "progressBar".
        /// </summary>
        public const string FlyIconResourcePath = "slot/popups/progressbar/icon/scene.object";

        public const string FlyIconPinId = "pin_flyIcon";

        /// <summary>
        /// Passing 2 gives "pin_flyIcon_2", which starts with FlyIconPinId. PinIdPattern formatted
        /// with "flyIcon" also yields FlyIconPinId.
        /// </summary>
        public const string FlyIconPinIdPattern = "pin_flyIcon_{0}";

        public const string FlyKey = "fly_key";

        public const string GlowKey = "glow_key";

        public const string FlyKeyPattern = "fly_key_{0}";

        public const string SplashAfterFlyId = "splash_after_fly";

        public const string FlyIconSoundId = "sound_fly";

        public const string AnimBeforeFlySound = "anim_before_fly_sound";

        /// <summary>
        /// Fly set ids come in pairs, each with and without glow. Each value is PascalCase.
        /// </summary>
        public const string FlyAsyncAnimSetId = "FlyAsync";

        public const string FlyAnimSetId = "FlyAnim";

        public const string FlyAnimWithoutGlowSetId = "FlyAnimWithoutGlow";

        public const string SplashAfterFlySetId = "SplashAfterFly";

        public const string DisposeActionsSetId = "DisposeActions";

        public const string DisposeActionsWithoutGlowSetId = "DisposeActionsWithoutGlow";
        #endregion

        #region NudgingWild

        public const string NudgingWildPath = "slot/popups/nudging/scene.object";

        /// <summary>
        /// Passing 3 gives "nudging_item_3".
        /// </summary>
        public const string NudgingItemPatterm = "nudging_item_{0}";

        #endregion

        #region ExpandingWild

        public const string ExpandingWildPath = "slot/popups/expandingWild/scene.object";

        #endregion

        #region StickyWild

        public const string StickyFeaturePath = "slot/popups/stickywild/scene.object";

        public const string StickyPattern = "sticky_{0}";

        public const string TransitionRenderId = "transitionRender";

        public const string BackTransitionRenderId = "backTransitionRender";

        public const string WildRenderId = "wildRender";

        public const string UnstickyRenderId = "scatterRender";

        /// <summary>
        /// Sticky uses index 0 and unsticky uses 1 in both state families. StaticStatePattern with
        /// 0 gives StickyStaticState, and with 1 gives UnstickyStaticState.
        /// </summary>
        public const string StickyStaticState = "static0";

        public const string UnstickyStaticState = "static1";

        public const string StickyTransitionState = "transition0";

        public const string UnstickyTransitionState = "transition1";

        #endregion

        #region Bet

        public const int MinBetIndexForUnlockedGrandJackpot = 1;

        #endregion

        #region NumbersDrawing

        public const string NumbersDrawingFeatureId   = "NumberDrawing";

        public const string NumbersDrawingFeaturePath = "slot/popups/numberDrawing/scene.object";

        /// <summary>
        /// Passing 3 gives "txt_value3". Each of the four event and set ids below holds the same
        /// text as its member name.
        /// </summary>
        public const string NumbersDrawingTextBoxPattern = "txt_value{0}";

        public const string ShowNumbersDrawingCounterPopupEventId = "ShowNumbersDrawingCounterPopupEventId";
        
        public const string ShowPreNumbersDrawingdPopupEventId    = "ShowPreNumbersDrawingdPopupEventId";

        public const string ShowPreNumbersDrawingdPopupSetId      = "ShowPreNumbersDrawingdPopupSetId";

        public const string ShowNumbersDrawingCounterPopupSetId   = "ShowNumbersDrawingCounterPopupSetId";

        #endregion //NumbersDrawing

        #region ClashFeature 

        public const string ClashPopupFeatureId        = "clash_popup_feature";

        public const string ClashFeatureId             = "clash_feature";

        public const string ClashFreeSpinsStartPopupPath = "slot/popups/freespins/clashStart.object";

        public const string ClashFeaturePath           = "slot/popups/clash_feature/scene.object";

        public const string StaticIconsResourcePath    = "slot/popups/FlyIcon/static.object";

        public const string HeroIconResourcePath       = "slot/popups/clash_feature/HeroIcon/scene.object";

        #endregion //ClashFeature

        #region Free Spins

        /// <summary>
        /// Expression-bodied property read from AppResources on every access, not a constant. It
        /// cannot appear in a switch case label or an attribute argument.
        /// </summary>
        public static string DollarAmountTemplate => AppResources.DollarAmountTemplate;

        public static string BetChooseTextPattern => AppResources.DynamicPaytableBet;

        #endregion

        #region FreeSpinsMultiReel

        /// <summary>
        /// One shared instance per field, listing 0 to 4 and 0 to 5 in order. Writing an element
        /// would change it for every reader, so both arrays must be treated as read-only.
        /// </summary>
        public static readonly int[] FiveReelsArray = {0, 1, 2, 3, 4};

        public static readonly int[] SixReelsArray = { 0, 1, 2, 3, 4, 5 };

        /// <summary>
        /// Maps "regular" to 0 and "freespins" to 1. RespinsModeKey is not a key, so the indexer
        /// throws KeyNotFoundException for "respins", while TryGetValue returns false. The default
        /// comparer is ordinal and case-sensitive.
        /// </summary>
        public static readonly Dictionary<string, int> FreespinsElementsStateNames = new Dictionary<string, int> {
            {RegularModeKey, 0},
            {FreespinsModeKey, 1}
        };

        #endregion


        /// <summary>
        /// Internal, so it is visible only within this assembly.
        /// </summary>
        internal static class DebugLines
        {
            public const int SlotDurationTimer = 18;
        }

        /// <summary>
        /// Upper-snake feature type names. Several share text with outer members, such as
        /// Checkpoint with CheckPointType and Respin with ScatterTypeRespin.
        /// </summary>
        public static class FeatureType
        {
            public const string RandomEvent = "RANDOM_EVENT";
            public const string Progressive = "PROGRESSIVE_FEATURE";
            public const string DynamicIntProgressive = "INT_PROGRESS";
            public const string Jackpot = "JACKPOT";
            public const string RandomReelStrips = "RANDOM_REEL_STRIPS";
            public const string GrowingIcon = "GROWING_ICON_FEATURE";
            public const string CatchingFrame = "CATCHING_FRAME";
            public const string MiniGame = "MINI_GAME";
            public const string GameFieldsIds = "GAME_FIELDS_IDS_FEATURE";
            public const string RandomPrizePoolIncreasing = "RANDOM_PRIZE_POOL_INCREASING_FEATURE";
            public const string Icon = "ICON";
            public const string Spin = "SPIN";
            public const string BonusGame = "BONUS_GAME";
            public const string IconReplacement = "ICON_REPLACEMENT";
            public const string MysteryIcon = "MYSTERY_ICON";
            public const string PositionTracker = "POSITION_TRACKER";
            public const string MovingIcon = "MOVING_ICON";
            public const string Collection = "COLLECTION";
            public const string Collectible = "COLLECTIBLE";
            public const string Combination = "COMBINATION";
            public const string ViewReels = "VIEW_REELS";
            public const string Checkpoint = "CHECKPOINT";
            public const string User = "USER";
            public const string Respin = "RESPIN";
            public const string ExternalGame = "EXTERNAL_GAME";
            public const string TotalBetRange = "TOTAL_BET_RANGE";
            public const string FeatureBet = "FEATURE_BET";
            public const string AverageTotalBet = "AVERAGE_TOTAL_BET";
            public const string AverageBetKey = "AVERAGE_BET";
            public const string GameFieldsFeature = "GAME_FIELDS_FEATURE";
            public const string DelayedPrizePool = "DELAYED_PRIZE_POOL";
            public const string DelayedFreeSpinsAmount = "DELAYED_FREE_SPINS_AMOUNT";
            public const string CollectionFeature = "COLLECTION_FEATURE";
            public const string ResetProgress = "RESET_PROGRESS";
            public const string PersonalJackpot = "PERSONAL_JACKPOT";
            public const string DelayedJackpot = "DELAYED_JACKPOT";
            public const string BingoFeature = "BINGO_CARD";
            public const string BingoNumber = "BINGO_NUMBER";
            public const string TimeMachineSuperWin = "TIME_MACHINE_SUPER_WIN";
            public const string ExternalCollections = "EXTERNAL_COLLECTION";
            public const string DelayedPersonalJackpot = "DELAYED_PERSONAL_JACKPOT";
            public const string DynamicIconReplacement = "DYNAMIC_ICON_REPLACEMENT";
            public const string DelayedBlastIcon = "DELAYED_BLAST_ICON";
            public const string GoldenIcons = "GOLDEN_ICONS";
            public const string PersonalGameMania = "PERSONAL_GAME_MANIA";
            public const string FeatureMode = "FEATURE_MODE";
            public const string DelayedFreeSpins = "DELAYED_ZONAL_FREE_SPINS";
            public const string DelayedZonalRespins = "DELAYED_ZONAL_RESPINS";
            public const string DelayedRespins = "DELAYED_RESPINS";
            public const string JackpotBetRanges = "JACKPOT_BET_RANGES";

            /// <summary>
            /// A list of pairs rather than a dictionary. Lookup scans the entries in order, and a
            /// repeated enum value would not be rejected. Only seven FeaturesType values are
            /// mapped. Inside this class, names such as Progressive resolve to the nested
            /// constants, so that entry pairs with "PROGRESSIVE_FEATURE".
            /// </summary>
            public static readonly List<KeyValuePair<FeaturesType, string>> TypeMap = new List<KeyValuePair<FeaturesType, string>>
            {
                new KeyValuePair<FeaturesType, string>(FeaturesType.BonusGame, BonusGame),
                new KeyValuePair<FeaturesType, string>(FeaturesType.MiniGame, MiniGame),
                new KeyValuePair<FeaturesType, string>(FeaturesType.Checkpoint, Checkpoint),
                new KeyValuePair<FeaturesType, string>(FeaturesType.Combination, Combination),
                new KeyValuePair<FeaturesType, string>(FeaturesType.FeatureBet, FeatureBet),
                new KeyValuePair<FeaturesType, string>(FeaturesType.Progressive, Progressive),
                new KeyValuePair<FeaturesType, string>(FeaturesType.Jackpot, Jackpot)
            };
        }

        /// <summary>
        /// camelCase protocol names. Members named like those in FeatureType hold different text:
        /// Progressive here is "progressiveFeature", not "PROGRESSIVE_FEATURE". Qualify with the
        /// class name to get the intended one.
        /// </summary>
        public static class FeatureVersionProtocol
        {
            public const string Progressive = "progressiveFeature";
            public const string ProgressReset = "progressReset";
            public const string Checkpoint = "checkpoint";
            public const string RespinTriggered = "reSpinTriggered";
            public const string Respin = "reSpin";
            public const string RespinFinished = "reSpinFinished";
            public const string MysteryIcon = "mysteryIcon";
            public const string IconReplacement = "iconReplacement";
            public const string Combination = "combination";
            public const string WinJackpot = "winJackpot";
            public const string WinCoins = "winCoins";
            public const string WinFreeSpinsModeId = "winFreeSpinsModeId";
            public const string WinTotalBetMultiplier = "winTotalBetMultiplier";
            public const string WinBetMultiplier = "winBetMultiplier";
            public const string WinFreeSpinsMultiplier = "winFreeSpinsMultiplier";
            public const string WinMiniGame = "winMiniGame";
            public const string WinFreeSpins = "winFreeSpins";
            public const string WinBonusGame = "winBonusGame";
            public const string Collectible = "collectible";
        }
    }
}
