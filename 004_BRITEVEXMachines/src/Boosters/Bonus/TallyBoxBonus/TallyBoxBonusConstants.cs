/*
 * Gathers the string ids, animation state names, sound ids, response keys, format templates and
 * timing numbers used by the tally box coin bonus in one static class, so other code refers to
 * them by name. All of them are compile-time constants except the two Bezier control points.
 * Templates hold a single {0} placeholder that is filled with an index or a value through string
 * formatting.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal static class TallyBoxBonusConstants
    {
        #region states

        /// <summary>
        /// Each value is the literal state name, and some differ from their constant names
        /// (RotateFromTailToHeadCoinState is "animl_heads", DisappearHeadsState is
        /// "disappear_head"), so match on the value when tracing a state by its text.
        /// </summary>
        public const string IntroStaticState = "intro_static";
        public const string InitialHeadsState = "initial_heads";
        public const string DisappearHeadsState = "disappear_head";
        public const string DisappearTailsState = "disappear_tail";
        public const string InitialTailsState = "initial_tails";
        public const string RotateFromTailToHeadCoinState = "animl_heads";
        public const string RotateFromTailToTailCoinState = "animl_tails";
        public const string RotateFromHeadToHeadCoinState = "animl_heads_heads";
        public const string RotateFromHeadToTailCoinState = "animl_tails_heads";
        public const string WinTailsState = "win_tail";
        public const string WinHeadsState = "win_head";

        /// <summary>
        /// The render target id and its show state share the suffix 3, just as
        /// TallyBoxRenderTargetId and its show state share 0.
        /// </summary>
        public const string WinRenderTargetId = "render_3";
        public const string WinRenderTargetShowState = "show_3";

        /// <summary>
        /// For example, string.Format(TallyBoxMultiplayerIdTemplate, 2) gives "multiplayer_2", and
        /// the top-level template gives "multiplayer_1_2".
        /// </summary>
        public const string TallyBoxMultiplayerIdTemplate = "multiplayer_{0}";
        public const string TopLevelTallyBoxMultiplayerIdTemplate = "multiplayer_1_{0}";

        public const string TallyBoxWinState = "animation";
        public const string TallyBoxDarkState = "dark";
        public const string TallyBoxBrightState = "bright";
        public const string TallyBoxRestoreBrightState = "bright_static";

        public const string TallyBoxRenderTargetId = "render_0";
        public const string TallyBoxRenderTargetShowState = "show_0";

        #endregion

        #region double values

        /// <summary>
        /// These are static readonly rather than const because C# allows const only for built-in
        /// primitive types, string, enums and null. The two points share x 0.5 and mirror each
        /// other on y at -30 and 30.
        /// </summary>
        public static readonly Vector2D LeftSideCoinBezierControlPoint = new Vector2D(0.5f, -30);
        public static readonly Vector2D RightSideCoinBezierControlPoint = new Vector2D(0.5f, 30);

        #endregion

        #region integer values

        /// <summary>
        /// This one value serves as both a flight duration and a pause between actions, so changing
        /// it alters both.
        /// </summary>
        public const int FlyDurationOrPauseBetweenAction = 500;
        public const int FinalWinAmountTextBoxAnimationDuration = 1000;
        public const int PauseBetweenWinAmountTextBoxUpdating = 20;
        public const int DelayBeforeEnableButtons = 500;
        public const int DelayBeforeStartCoinsRotation = 300;
        public const int DelayBeforeParticlesFly = 100;
        public const int BeforeTunrOffWinCoinStateDely = 20;
        public const int DelayBeforeTurnOnTailBoxWinState = 200;
        public const int DelayBeforeSetDefaultStateForLastMultiplayer = 400;
        public const int HighestDrawOrder = 1500;
        /// <summary>
        /// Coin sides are encoded as integers: head is 0 and tail is 1.
        /// </summary>
        public const int HeadCoinValue = 0;
        public const int TailCoinValue = 1;

        #endregion

        #region strings

        public const string BonusBackgroundSoundId = "sound_bg";
        public const string FinalPrizeSoundId = "sound_final_prize";
        public const string CoinsRotationCoinsSoundId = "sound_rotation";
        public const string WinSoundId = "sound_win";
        public const string FlyingParticleSoundId = "sound_flying";
        public const string FinalFlyingParticleSoundId = "sound_flying_col";

        public const string IntroId = "pick_anim";
        
        public const string IntroSoundId = "sound_intro";
        public const string ButtonClickSoundId = "sound_btn";

        public const string HeadsButtonId = "btn_heads";
        public const string TailsButtonId = "btn_tails";

        /// <summary>
        /// The coin index fills the placeholder, so index 0 gives "coin_0".
        /// </summary>
        public const string CoinsIdTemplate = "coin_{0}";
        public const string HeadCoinState = "head";
        public const string TailCoinState = "tail";
        public const string DownState = "down";
        public const string DisappearState = "disappear";
        public const string LockState = "lock";
        public const string BonusResourcePath = "bonus/scene.object";
        public const string StayCoinsResponseKey = "FuFuCoins";
        public const string LoseCoinsResponseKey = "NotWinFuFuCoins";
        public const string TallyBoxInitial = "TallyBoxMultipliers";
        public const string TallyBoxCurrentStepKey = "TallyBoxCurrentStep";
        /// <summary>
        /// The element id and the shown text differ only in case: for 3, the id template gives "x3"
        /// and the display format gives "X3".
        /// </summary>
        public const string TallyBoxTextIdTemplate = "x{0}";
        public const string TallyBoxTextStringFormat = "X{0}";
        public const string TallyBoxCoinsCountKey = "TallyBoxCoinsCount";
        public const string TallyBoxWinCoinsIdTemplate = "tallyCoins_{0}";
        public const string PrizeTextBoxId = "prize";
        public const string InitialWinAmountResponseKey = "BetAmount";

        /// <summary>
        /// The same index fills both templates, so "icon_2" pairs with "multiplayer_pin_2".
        /// </summary>
        public const string FlyParticleIdTemplate = "icon_{0}";
        public const string FlyParticlePinCentreIdTemplate = "multiplayer_pin_{0}";
        public const string PrizeTextParentId = "prize_parent";
        public const string PrizeTextBoxMultiplayerAnimationState = "multiplayer_increase_anim";
        public const string PrizeTextBoxAnimationState = "final_prize";
        public const string PrizeTextBoxFinalAnimationState = "final_prize_inc";
        /// <summary>
        /// This format puts the multiplier after the number, so 5 becomes "5x", the reverse of
        /// TallyBoxTextStringFormat's "X5".
        /// </summary>
        public const string TallyTextBoxMultiplayerTemplate = "{0}x";
        public const string PrizeTextBoxMultiplayerId = "multiplayer";
        public const string PrizeTextBoxMultiplayerStaticState = "multiplayer_static";
        public const string TallyBoxMultipliplayerCollectedState = "collecting";
        public const string PrizeBoxPinCentreId = "pin_prize";
        public const string TallyBoxFlyTemplateId = "tally_flying_{0}";
        public const string PlayStartActions = "PlayStartActions";

        #endregion
    }
}
