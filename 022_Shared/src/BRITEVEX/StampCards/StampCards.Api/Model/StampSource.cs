/*
 * Holds a single stamp source as a string constant, for the tutorial.
 */
namespace BRITEVEX.StampCards.Api
{
	public static class StampSource
	{
		public const string Tutorial = "TUTORIAL";
	}
}
