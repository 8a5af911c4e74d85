/*
 * Contest availability: open, closed for standalone, or closed for level.
 */
namespace BRITEVEX.Machines.Tournamania.Controllers
{
	internal enum ContestAvailabilityMode
	{
		Available,
		ClosedForStandalone,
		ClosedForLevel
	}
}
