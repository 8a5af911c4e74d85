/*
 * Mutable per-prize record that the repository fills and the panel view displays.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
	class ProgressivePromotionInfo
	{
		public int Size;
		public int CurrentProgress;
		public int CorrectedProgress;
		public double Value;
		public double Pool;
	}
}
