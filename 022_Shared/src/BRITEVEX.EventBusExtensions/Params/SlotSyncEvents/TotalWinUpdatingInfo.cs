/*
 * Immutable old and new total-win values, set once in the constructor.
 */
namespace BRITEVEX.EventBusExtensions.Params.SlotSyncEvents {
    public class TotalWinUpdatingInfo {
        public TotalWinUpdatingInfo(double oldValue, double newValue) {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; }
        public double NewValue { get; }
    }
}
