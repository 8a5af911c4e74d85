/*
 * Four bonus states: open, closed, restored and intro.
 */
namespace BRITEVEX.Machines.MiniGames.Infra
{
	public enum BonusState
	{
		Open,
		Closed,
		Restored,
		Intro
	}
}
