/*
 * Event names and topic strings for the casino bonus and mini game flow, kept as public constants
 * so every sender and listener uses the same text. The constant names do not always match their
 * string values, so a search for a literal must use the value, not the name.
 */
namespace BRITEVEX.CasinoBonusBL.API.Events
{
    public static class CasinoBonusEvents
    {
        public const string InitCasinoBonusResourceEvent = "InitCasinoBonusResource";
        /// <summary>
        /// The value names a button press, not a show action.
        /// </summary>
        public const string CasinoBonusShowInfoEvent = "CasinoBonusInfoButtonPressed";
        /// <summary>
        /// Differs from HideCasinoBonusInfoEvent below: the two values are distinct strings, so
        /// they name separate events.
        /// </summary>
        public const string CasinoBonusHideInfoEvent = "HideCasinoBonus";
        /// <summary>
        /// Unlike its neighbours, this value keeps the Event suffix inside the string.
        /// </summary>
        public const string TryToRestoreCasinoBonusEvent = "TryToRestoreCasinoBonusEvent";
        public const string CasinoBonusAdditionalChipsShowedEvent = "CasinoBonusAdditionalChipsShowed";
        public const string AutoShowCasinoBonusStartEvent = "AutoShowCasinoBonusStart";
        public const string OneClickMiniGameBonusGivenEvent = "OneClickMiniGameBonusGiven";
        public const string OnPlayDelegateEvent = "OnPlayDelegate";
        public const string OpenCasinoBonusByGuidEvent = "OpenCasinoBonusByGuid";
        /// <summary>
        /// The value spells Minigame with a lowercase g, unlike the constant name.
        /// </summary>
        public const string StartMiniGameByTypeEvent = "StartMinigameByType";
        public const string AddResourceHandlerEvent = "AddResourceHandler";
        public const string OpenCasinoBonusWithAdditionalChipsEvent = "OpenCasinoBonusWithAdditionalChips";
        public const string ShowInfoEvent = "ShowInfo";
        public const string InitCasinoBonusViewResourceEvent = "InitCasinoBonusViewResource";
        public const string BackToLobbyEvent = "BackToLobby";
        public const string EnableInfoButtonEvent = "EnableInfoButton";
        /// <summary>
        /// The value is CloseSicBo, not a casino-bonus name.
        /// </summary>
        public const string CloseCasinoBonusEvent = "CloseSicBo";
        public const string InitializeCasinoBonusBLControllerEvent = "InitializeCasinoBonusBLController";
        public const string CreateRouletteViewControllerEvent = "CreateRouletteViewController";
        public const string UserBonusCollectedEvent = "UserBonusCollected";
        public const string DisposeCasinoBonusBLControllerEvent = "DisposeCasinoBonusBLController";
        public const string SlotDisposedEvent = "SlotDisposed";
        public const string DisposeRouletteViewControllerEvent = "DisposeRouletteViewController";
        public const string InitBonusViewResourceCompleteEvent = "InitBonusViewResourceComplete";
        public const string HideCasinoBonusInfoEvent = "HideCasinoBonusInfo";
        /// <summary>
        /// Also uses the SicBo wording, and its value differs from OpenCasinoBonusByGuidEvent's.
        /// </summary>
        public const string OpenCasinoBonusByGuidFromAdventuresEvent = "OpenSicBoByGuid";
    }

    /// <summary>
    /// Topic strings; most carry the BRITEVEX prefix, two use a colon before the last segment, and
    /// one has no prefix.
    /// </summary>
    public static class CasinoBonusTopics
    {
        public const string BonusComponentTopic = "BRITEVEX.Machines.Slots.CasinoBonus.BonusComponent";
        public const string CasinoBonusBLTopic = "BRITEVEX.CasinoBonusBL";
        public const string CasinoBonusViewTopic = "BRITEVEX.CasinoBonusView";
        public const string MiniGameTopic = "BRITEVEX.MiniGameService";
        public const string MachinesSlotActivitiesTopic = "BRITEVEX.Machines:SlotActivities";
        public const string StartSlotAnimationComponentTopic = "StartSlotAnimationComponent";
        public const string GiftUserBonusesTopic = "BRITEVEX.Arena:GiftUserBonuses";
        /// <summary>
        /// Uses the SicBoBonus name, distinct from the CasinoBonusBL and CasinoBonusView topics.
        /// </summary>
        public const string CasinoBonusTopic = "BRITEVEX.SicBoBonus";
    }
}
