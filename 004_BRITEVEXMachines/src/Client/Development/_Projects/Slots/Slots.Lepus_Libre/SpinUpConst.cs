/*
 * Game 38 holds one default duration constant, 500, as a float.
 */
namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal static class SpinUpConst
	{
		public const float DefaultDuration = 500f;
	}
}
