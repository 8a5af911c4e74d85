/*
 * Two gift kinds for game 279: free spins or gift spins.
 */
namespace BRITEVEX.Machines.Slots.Games.Game279
{
	internal enum GiftType
	{
		StartFreeSpins,
		StartGiftSpins,
	}
}
