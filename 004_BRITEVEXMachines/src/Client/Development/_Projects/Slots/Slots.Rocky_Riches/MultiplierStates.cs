/*
 * Game 292 multiplier states, in base play and in free spins.
 */
namespace BRITEVEX.Machines.Slots.Games.Game292
{
	internal enum MultiplierStates
	{
		Default,
		X1,
		XN,
		FreeSpins,
		FreeSpinsX1,
		FreeSpinsXN
	}
}
