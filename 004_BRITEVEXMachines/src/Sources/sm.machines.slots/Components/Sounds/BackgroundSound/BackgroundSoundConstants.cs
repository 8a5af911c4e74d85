/*
 * Holds string keys shared by the background-sound presenter, the component and bus messages.
 * These are the spin-mode keys used to choose a player, plus the trigger ids and message names
 * sent to the orchestrator.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound
{
    public static class BackgroundSoundConstants
    {
        public const string RegularSpinMode = "RegularspinMode";
        public const string FreeSpinMode = "FreespinMode";
        public const string GlobalContextLocked = "GlobalContextLocked";

        /// <summary>
        /// These are static fields, not constants, so they cannot be used as switch case labels,
        /// and assigning one changes it for every user.
        /// </summary>
        public static string ForceStopSound = "ForceStopSound";
        public static string ForceContinueSound = "ForceContinueSound";
        public static string TriggerSpinId = "Spin";
        public static string TriggerStopId = "Stop";
        public static string TriggerGlobalContextLockedId = "GlobalContextLocked";
        public static string TriggerGlobalContextUnlockedId = "GlobalContextUnlocked";
        public static string TriggerInternalLocked = "TriggerInternalLocked";
        public static string TriggerInternalUnlocked = "TriggerInternalUnlocked";
    }
}
