/*
 * Holds the settings for the jackpot unlocker components as read-only fields fixed at
 * construction. Most strings are names of states on the unlock button's state machine. The
 * components skip a state change when its name is null or empty, so any of these can be left
 * blank. The integer is the bet range index from which the jackpot counts as unlocked. The two
 * flags and the "during free spins" names control what the button shows while free spins run.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.JackpotUnlocker
{
    public class JackpotUnlockerComponentConfigurationDto
    {
        /// <summary>
        /// Optional, default null. When set, free spins show this state only while the bet is too
        /// low to unlock, and otherwise leave the button as it is.
        /// </summary>
        public readonly string BetRangeSufficientForUnlockDuringFreeSpins;

        public readonly string EnableButtonOnInitAndStopFreeSpinState;

        public readonly string DisableButtonOnInitAndStopFreeSpinState;

        public readonly string EnableButtonOnBetRangeChangedState;

        public readonly string DisableButtonOnBetRangeChangedState;

        /// <summary>
        /// When set, free-spin start and stop always update the button, even if
        /// ChangeButtonStateOnFreeSpin is false.
        /// </summary>
        public readonly string BetRangeLessForUnlockDuringFreeSpins;

        /// <summary>
        /// Bet range indices below this value lock the jackpot, and indices at or above it unlock
        /// it. For example, with 3, index 2 locks and index 3 unlocks.
        /// </summary>
        public readonly int MinBetRangeIdForUnlockedJackpot;

        /// <summary>
        /// Scene node id of the unlock button; it is looked up by search at initialize.
        /// </summary>
        public readonly string UnlockJackpotButtonId;

        /// <summary>
        /// Both sound ids are optional. If one is set but no node with that id exists, initialize
        /// throws ArgumentException.
        /// </summary>
        public readonly string UnlockerSoundId;

        public readonly string LockerSoundId;

        /// <summary>
        /// Lets free-spin start and stop change the button state while the feature is locked. The
        /// default is false.
        /// </summary>
        public readonly bool ChangeButtonStateOnFreeSpin;

        public JackpotUnlockerComponentConfigurationDto(
            int minBetRangeIdForUnlockedJackpot,
            string enableButtonOnInitAndStopFreeSpinState,
            string disableButtonOnInitAndStopFreeSpinState,
            string enableButtonOnBetRangeChangedState,
            string disableButtonOnBetRangeChangedState,
            string betRangeLessForUnlockDuringFreeSpins,
            string unlockJackpotButtonId,
            string unlockerSoundId,
            string lockerSoundId,
            bool changeButtonStateOnFreeSpin = false,
            string betRangeSufficientForUnlockDuringFreeSpins = null)
        {
            BetRangeSufficientForUnlockDuringFreeSpins = betRangeSufficientForUnlockDuringFreeSpins;
            EnableButtonOnInitAndStopFreeSpinState = enableButtonOnInitAndStopFreeSpinState;
            DisableButtonOnInitAndStopFreeSpinState = disableButtonOnInitAndStopFreeSpinState;
            EnableButtonOnBetRangeChangedState = enableButtonOnBetRangeChangedState;
            DisableButtonOnBetRangeChangedState = disableButtonOnBetRangeChangedState;
            BetRangeLessForUnlockDuringFreeSpins = betRangeLessForUnlockDuringFreeSpins;
            MinBetRangeIdForUnlockedJackpot = minBetRangeIdForUnlockedJackpot;
            UnlockJackpotButtonId = unlockJackpotButtonId;
            UnlockerSoundId = unlockerSoundId;
            LockerSoundId = lockerSoundId;
            ChangeButtonStateOnFreeSpin = changeButtonStateOnFreeSpin;
        }
    }
}
