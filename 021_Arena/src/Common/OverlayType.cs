/*
 * Two overlay kinds; Spinner is zero, so default values mean Spinner.
 */
namespace BRITEVEX.Arena
{
	public enum OverlayType
	{
		Spinner,
		InvisibleOverlay,
	}
}
