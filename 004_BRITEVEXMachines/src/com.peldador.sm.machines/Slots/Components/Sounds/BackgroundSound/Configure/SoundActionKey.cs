/*
 * Defines the string keys that link BackgroundSoundLogic's decisions to entries in the
 * SoundActionConfig table. Each value equals its constant's name. The names combine a moment
 * (spin, special win, win, stop, end) with a spin mode, so the logic class picks one key and the
 * orchestrator looks it up.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure
{
    public class SoundActionKey
    {
        /// <summary>
        /// Chosen by GetSpinActionKey when a spin starts, from the next spin's type and whether
        /// autospin is on.
        /// </summary>
        public const string SpinActionOnFreeSpin = "SpinActionOnFreeSpin";
        public const string SpinActionOnAutospinFreeSpin = "SpinActionOnAutospinFreeSpin";
        public const string SpinActionOnAutospinRegularSpin = "SpinActionOnAutospinRegularSpin";
        public const string SpinActionOnRegularSpin = "SpinActionOnRegularSpin";
        
        /// <summary>
        /// Chosen when a stop brings a bonus or minigame, the first free spin, or a retrigger; the
        /// ReSpin variant takes precedence when a respin follows.
        /// </summary>
        public const string SpecialWinActionOnFreeSpin = "SpecialWinActionOnFreeSpin";
        public const string SpecialWinActionOnAutospinFreeSpin = "SpecialWinActionOnAutospinFreeSpin";
        public const string SpecialWinActionOnAutospinRegularSpin = "SpecialWinActionOnAutospinRegularSpin";
        public const string SpecialWinActionOnRegularSpin = "SpecialWinActionOnRegularSpin";
        public const string SpecialWinActionOnReSpin = "SpecialWinActionOnReSpin";
        
        /// <summary>
        /// Chosen when the "Win Lines" feature is available and no special win applies.
        /// </summary>
        public const string WinActionOnFreeSpin = "WinActionOnFreeSpin";
        public const string WinActionOnAutospinFreeSpin = "WinActionOnAutospinFreeSpin";
        public const string WinActionOnAutospinRegularSpin = "WinActionOnAutospinRegularSpin";
        public const string WinActionOnRegularSpin = "WinActionOnRegularSpin";

        /// <summary>
        /// Fallback keys for a stop with neither a special win nor a win-lines feature.
        /// </summary>
        public const string StopActionOnFreeSpin = "StopActionOnFreeSpin";
        public const string StopActionOnAutospinFreeSpin = "StopActionOnAutospinFreeSpin";
        public const string StopActionOnAutospinRegularSpin = "StopActionOnAutospinRegularSpin";
        public const string StopActionOnRegularSpin = "StopActionOnRegularSpin";
        /// <summary>
        /// Returned before any other check when the stop is forced by an event.
        /// </summary>
        public const string StopActionOnEvent = "StopActionOnEvent";
        
        /// <summary>
        /// Returned whenever the spin just finished was the last free spin, ahead of respin and win
        /// checks.
        /// </summary>
        public const string EndActionOnFreeSpin = "EndActionOnFreeSpin";
    }

}
