/*
 * Game 341 wild animation variants: regular, big or big gold.
 */
namespace BRITEVEX.Machines.Slots.Games.Game341
{
	public enum WildAnimationType
	{
		Regular,
		Big,
		BigGold
	}
}
