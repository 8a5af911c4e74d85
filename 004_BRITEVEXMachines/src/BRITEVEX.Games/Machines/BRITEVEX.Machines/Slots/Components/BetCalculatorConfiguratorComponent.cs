/*
 * Writes the Features value as a bitmask into the bet calculator's FeaturesThatNotDecreaseMask on
 * initialize and resets it to 0 on dispose.
 */
namespace BRITEVEX.Machines.Slots.Components
{
	public class BetCalculatorConfiguratorComponent: SlotComponentBase
	{
		private readonly BetCalculator _betCalculator;
		/// <summary>
		/// Must be set before initialization, because it is read only in OnInitialize.
		/// </summary>
		public BRITEVEX.Machines.Features Features;

		public BetCalculatorConfiguratorComponent(BetCalculator betCalculator)
		{
			_betCalculator = betCalculator;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_betCalculator.FeaturesThatNotDecreaseMask = (uint) Features;
		}

		protected override void OnDispose()
		{
			_betCalculator.FeaturesThatNotDecreaseMask = 0;
			base.OnDispose();
		}
	}
}
