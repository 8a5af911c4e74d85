/*
 * Holds a read-only button animation delay, 1300 unless the constructor is given another value.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
	public class BetSelectionSettings
	{
		public readonly int ButtonAnimationDelay;

		public BetSelectionSettings(int buttonAnimationDelay = 1300)
		{
			ButtonAnimationDelay = buttonAnimationDelay;
		}
	}
}
