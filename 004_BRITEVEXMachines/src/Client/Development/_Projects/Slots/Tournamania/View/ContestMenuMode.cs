/*
 * Contest menu modes: normal, or with one of three sections open.
 */
namespace BRITEVEX.Machines.Tournamania.View
{
	internal enum ContestMenuMode
	{
		Normal,
		AllPrizesOpen,
		Top3Open,
		SwitchGamesOpen
	}
}
