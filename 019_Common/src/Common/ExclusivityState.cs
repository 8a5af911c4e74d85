/*
 * Five distinct exclusivity levels, NonExclusive through ExclusiveEverywhere, plus alias names
 * that map onto them.
 */
namespace SYDENOR.Common
{
	public enum ExclusivityState
	{
		NonExclusive,
		Exclusive,
		SemiExclusive,
		ExclusiveOutsideOnly,
		ExclusiveEverywhere,
		/// <summary>
		/// From here on every name is an alias: most resolve to ExclusiveOutsideOnly, Click and
		/// Sticky to Exclusive, and FullExclusive to ExclusiveEverywhere, so they compare equal to
		/// those members.
		/// </summary>
		Second = ExclusiveOutsideOnly,
		Click = Exclusive,
		ExclusiveInput = ExclusiveOutsideOnly,
		Modal = ExclusiveOutsideOnly,
		SubOnly = ExclusiveOutsideOnly,
		AllowedArea = ExclusiveOutsideOnly,
		Tooltip = ExclusiveOutsideOnly,
		NormalDependence = ExclusiveOutsideOnly,
		// value chosen
		Sticky = Exclusive,
		OnlyForScenes = ExclusiveOutsideOnly,
		Forbident = ExclusiveOutsideOnly,
		WithException = ExclusiveOutsideOnly,
		FullExclusive = ExclusiveEverywhere,
		FeaturePopup = ExclusiveOutsideOnly
	}
}
