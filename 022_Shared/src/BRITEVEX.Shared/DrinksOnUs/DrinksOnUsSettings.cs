/*
 * Reads the preloader duration limit and polling interval from dynamic config keys ending in
 * "_ms", once at construction.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.DrinksOnUs
{
	public class DrinksOnUsSettings
	{
		public readonly int MaxPreloaderDuration;
		public readonly int PollingInterval;

		public DrinksOnUsSettings( IDynamicConfig dynamicConfig )
		{
			MaxPreloaderDuration = dynamicConfig.Get<int>( "drinks_on_us:max_preloader_duration_ms" );
			PollingInterval = dynamicConfig.Get<int>( "drinks_on_us:polling_interval_ms" );
		}
	}
}
