namespace SYDENOR.Common
{
	public enum ExclusivityState
	{
		NonExclusive,
		Exclusive,
		SemiExclusive,
		// Touches outside the allowed areas are taken (like Exclusive); touches inside pass on.
		ExclusiveOutsideOnly,
		// Touches outside are taken, and a touch inside is taken too by whoever handles it (a touch hook cancels on it).
		ExclusiveEverywhere,
		// The machine bottom panel's name for ExclusiveOutsideOnly: only the allowed areas get touches.
		AllowedArea = ExclusiveOutsideOnly
	}
}
