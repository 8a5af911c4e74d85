/*
 * Holds the bus topic names and event names that the roulette bonus component and its controllers
 * use to talk to each other.
 */
namespace BRITEVEX.Machines.Slots.Bonus.RouletteBonus
{
    public class RouletteBonusConstants
    {
        public const string BonusComponentTopic = "BRITEVEX.Machines.Slots.CasinoBonus.BonusComponent";
        public const string CasinoBonusBLTopic = "BRITEVEX.CasinoBonusBL";
        public const string CasinoBonusViewTopic = "BRITEVEX.CasinoBonusView";
        public const string MachinesSlotActivitiesTopic = "BRITEVEX.Machines:SlotActivities";

        public const string MiniGameTopic = "BRITEVEX.MiniGameService";

        //Actions

        public const string InitCasinoBonusResourceEvent = "InitCasinoBonusResource";
        /// <summary>
        /// The values are the names sent on the bus and don't always match the constant names; this
        /// one sends "CasinoBonusInfoButtonPressed".
        /// </summary>
        public const string CasinoBonusShowInfoEvent = "CasinoBonusInfoButtonPressed";
        /// <summary>
        /// Distinct from HideCasinoBonusInfoEvent: the component sends this one when a spin starts
        /// and the other when free spins begin.
        /// </summary>
        public const string CasinoBonusHideInfoEvent = "HideCasinoBonus";
        public const string AutoShowCasinoBonusStartEvent = "AutoShowCasinoBonusStart";
        public const string EnableInfoButtonEvent = "EnableInfoButton";
        public const string HideCasinoBonusInfoEvent = "HideCasinoBonusInfo";
        public const string CloseCasinoBonusEvent = "CloseSicBo";
        public const string OneClickMiniGameEndedEvent = "OneClickMiniGameEnded";
        public const string BackToLobbyEvent = "BackToLobby";
        public const string InitializeCasinoBonusBLControllerEvent = "InitializeCasinoBonusBLController";
        public const string CreateRouletteViewControllerEvent = "CreateRouletteViewController";
    }
}
