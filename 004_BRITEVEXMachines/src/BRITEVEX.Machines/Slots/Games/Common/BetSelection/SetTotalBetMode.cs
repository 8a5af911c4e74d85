/*
 * Chooses whether a total bet is picked at or below, or at or above, a target. LowerOrEqual is the
 * default 0.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
	public enum SetTotalBetMode
	{
		LowerOrEqual,
		HigherOrEqual,
	}
}
