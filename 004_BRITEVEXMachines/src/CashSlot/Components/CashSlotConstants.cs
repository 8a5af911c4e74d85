using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents
{
    public static class CashSlotConstants
    {
        /// <summary>
        /// Id режима - все барабаны крутятся как обычно, независимо от движка
        /// </summary>
        public const int DefaultReelsModeId = 0;

        /// <summary>
        /// Id режима - каждый движок крутит атомарно
        /// </summary>
        public const int IndependentReelsModeId = 1;

        /// <summary>
        /// Полное количество движков барабанов (за исключением последнего)
        /// </summary>
        public const int ReelEngineCount = 2;

        /// <summary>
        /// Количество респинов, при котором начинается взрыв
        /// </summary>
        public const int RespinsAmountForExplosion = 3;

        /// <summary>
        /// Задержка между запусками спинов при регулярной игре
        /// </summary>
        public const int PlaySoundSpinDelta = 3;

        /// <summary>
        /// Задержка для синхронизации в фича сете с большого барабана похда на малый
        /// </summary>
        public const int SyncFeaturesTime = 200;

        /// <summary>
        /// Задержка между выпавшими бонусами и запуском режима
        /// </summary>
        public const int DelayBeforeRespinBegin = 5000;

        /// <summary>
        /// Количество спинов до взрыва
        /// </summary>
        public const int MaxRespinValue = 3;

        /// <summary>
        /// Id-ы Jackpot-ов в ответе с сервера (хитро)        
        /// </summary>
        public const int GrandJackpotId = 0;
        public const int MajorJackpotId = 1;
        public const int MinorJackpotId = 2;
        public const int MiniJackpotId = 3;

        /// <summary>
        /// Минимальное количество иконок для смены звука спина
        /// </summary>
        public const uint AmountStickyIconForChangeSpinSound = 13;

        /// <summary>
        /// Мин. значение для случайного выбора быстрых Cash-иконок для респин игры
        /// </summary>
        public const int MinRangeFastCashIconForRespin = 25;

        /// <summary>
        /// Макс. значение для случайного выбора быстрых Cash-иконок для респин игры
        /// </summary>
        public const int MaxRangeFastCashIconForRespin = 35;

        /// <summary>
        /// Мин. значение для случайного выбора быстрых Cash-иконок со смещением в два респина для респин игры
        /// </summary>
        public const int MinRangeFakeFastCashIconForRespin = 80;

        /// <summary>
        /// Макс. значение для случайного выбора быстрых Cash-иконок с смещением в два респина для респин игры
        /// </summary>
        public const int MaxRangeFakeFastCashIconForRespin = 90;

        /// <summary>
        /// Мин. значение для случайного выбора обычных Cash-иконок для респин игры
        /// </summary>
        public const int MinRangeSimpleIconForRespin = 47;

        /// <summary>
        /// Макс. значение для случайного выбора обычных Cash-иконок для респин игры
        /// </summary>
        public const int MaxRangeSimpleIconForRespin = 57;

        public const string FreeSpinStateId = "free_spin";
        public const string ShowFsStateId = "showFS";
        public const string OneFsStateId = "fs_one";
        public const string ManyFsStateId = "fs_many";

        public const string WildsAddedPopupPath = "slot/popups/wildAdded/scene.object";
        public const string FinishAnimationPopupPath = "slot/popups/coinGrabFinish/scene.object";

        public const string WinCoinGrabPopupPath = "slot/popups/freespins/win/MoneyCaseWin.object";
        public const string WelcomeCoinGrabPopupPath = "slot/popups/freespins/win/CoinGrab.object";
        public const string StartFSPopupPath = "slot/popups/freespins/win/start.object";
        public const string RetriggerFSPopupPath = "slot/popups/freespins/win/retrigger.object";
        public const string WinFSPopupPath = "slot/popups/freespins/win/win.object";

        public const string ExpandingWildFeatureSetId = "Expanding Wild";
        public const string CoinsGrabFeatureId = "CoinsGrabFeature";
        public const string PlayFreeSpinBackgroundSoundEventId = "PlayFreeSpinBackgroundSoundEvent";
        public const string StopFreeSpinBackgroundSoundEventId = "StopFreeSpinBackgroundSoundEvent";
        public const string CloseFreeSpinEndPopupEventId = "CloseFreeSpinEndPopupEvent";
        public const string RespinBeginEventId = "RespinBegin";
        public const string RespinEndEventId = "RespinEnd";
        public const string RespinResetTotalWinEventId = "RespinUpdateTotalWin";
        public const string ShowMoneyCasePopupEventId = "ShowMoneyCasePopupEvent";
        public const string RespinFeatureFinishEventId = "RespinFeatureFinish";
        public const string ChangeEngineEventId = "ChangeEngineRespinFeature";
        public const string ShowWelcomeCoinGrabPopupEventId = "ShowWelcomeCoinGrabPopupEvent";
        public const string ShowLoseCoinGrabPopupEventId = "ShowLoseCoinGrabPopupEvent";
        public const string ShowWinCoinGrabPopupEventId = "ShowWinCoinGrabPopupEvent";
        public const string ShowRetriggerCoinGrabPopupEventId = "ShowRetriggerCoinGrabPopupEvent";
        public const string ShowGrandJackpotPopupEventId = "ShowGrandJackpotPopupEvent";

        public const string CashLinkRewardObtained = "CashLinkRewardObtainedEvent";
        public const string ShowCashLinkPopup = "ShowCashLinkPopupEvent";

        public const string JackpotPanelId = "jackpot_panel";
        public const string MessengerId = "messenger";
        public const string ExplosionId = "explosion";
        public const string CounterId = "numm_fs";
        public const string SaluteId = "salute";
        public const string EmotionCoinsGrabId = "emotion_coins_grab";
        public const string SoundCoinsGrabPattern = "emotion_cg_{0}";
        public const string WinAmountId = "win_amount";
        public const string CoinsGrabFeatureHolderId = "feature_holder_coingrab";
        public const string CoinsGrabFeatureLogoId = "RS_logo";

        public const string FrameAnimRenderId = "frame_anim";
        public const string SoundFrameId = "sound_frame";
        public const string LightingAnimRenderId = "lighting_anim";
        public const string SparkRenderId = "spark_anim";
        public const string SoundLightningPattern = "sound_lightning_{0}";
        public const string AdditionalElementsId = "additionalElements";

        public const string IntroSetAfterScatterMiniGameId = "IntroSetAfterScatterMiniGame";
        public const string IntroSetAfterBonusGameId = "IntroSetAfterBonusGame";

        public const string EachSpinAnimSetId = "EachSpin";

        public const string SetRespinReelsBackgroundId = "SetRespinReelsBackground";
        public const string SetDefaultReelsBackgroundId = "SetDefaultReelsBackground";

        public const string UpdateCounterPattern = "UpdateCounterSpin{0}";

        public const string RespinStateId = "respin";
        public const string RespinCompleteStateId = "rs_finish";
        public const string OneRespinStateId = "rs_one";
        public const string ManyRespinStateId = "rs_many";
        public const string GameManiaStateId = "game_mania";

        public const string ShowFrameState = "show_frame";
        public const string ShowLightningState = "show_lightning";

        public const string CoinGrabStateId = "coinGrab";

        public const int MaxIconCount = 100;

        public const string ReelsJackpotWinPopupPathPattern = "slot/popups/jackpotWin/{0}.object";

        public const string GrandJackpotWinPopupPath = "slot/popups/jackpotGrand/scene.object";

        public const string ShowWithBtnStateId = "show_with_btn";

        public const string CoinGrabBigIconPostfix = "_big";

        public static readonly int[] MajorJackpotWinIconIns = { 35, 24 };
        public static readonly int[] FastCashIconIndexes = { 14, 15, 16, 17, 18, 19, 20, 21, 25, 26, 27, 28, 29, 30, 31, 32 };
        public static readonly int[] FastCashIconFakeReelsRespinIndexes = { 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90 };

        /// <summary>
        /// Словарь вида (номер бонусной иконки, ее значимость)
        /// </summary>
        public static readonly Dictionary<int, int> IconIndexFastCashJackpots = new Dictionary<int, int>
        {
            { 33, 3 },
            { 34, 2 },
            { 35, 1 },
            { 24, 1 },
            { 23, 2 },
            { 22, 3 }
        };

        public static readonly Dictionary<int, string> JackpotsName = new Dictionary<int, string>
        {
            { MiniJackpotId, "mini" },
            { MinorJackpotId, "minor" },
            { MajorJackpotId, "major" },
            { GrandJackpotId, "grand" }
        };

        public static readonly Dictionary<string, int> DefaultReelsModeIds = new Dictionary<string, int>()
        {
            {"regular", DefaultReelsModeId },
            {"freespins", DefaultReelsModeId }
        };

        public static readonly Dictionary<string, int> IndependentReelsModeIds = new Dictionary<string, int>()
        {
            {"regular", IndependentReelsModeId },
            {"freespins", IndependentReelsModeId }
        };
    }
}
