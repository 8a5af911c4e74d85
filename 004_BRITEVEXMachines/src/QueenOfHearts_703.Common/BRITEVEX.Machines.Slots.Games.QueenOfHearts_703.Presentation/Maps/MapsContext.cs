/*
 * Carries the timing values and dialog state names that MapsFeatureSet passes on to
 * MapsActionSource; every field is set once in the constructor.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public class MapsContext
    {
        public readonly int DelayBeforePotTwink;
        public readonly int DelayBeforeAutoClose;
        public readonly int DelayBeforeDialog;
        public readonly int DelayAfterDialog;
        /// <summary>
        /// The array reference is stored as given, so later changes to the caller's array show
        /// here.
        /// </summary>
        public readonly string[] DialogStates;

        public MapsContext(int delayBeforePotTwink, int delayBeforeAutoClose, int delayBeforeDialog, int delayAfterDialog, string[] dialogStates)
        {
            DelayBeforePotTwink = delayBeforePotTwink;
            DelayBeforeAutoClose = delayBeforeAutoClose;
            DelayBeforeDialog = delayBeforeDialog;
            DelayAfterDialog = delayAfterDialog;
            DialogStates = dialogStates;
        }
    }
}
