/*
 * Unavailable equals Empty and OnPayments equals Existent, so only two distinct values exist.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter
{
    public enum ProgressiveConfigStatus
    {
        Empty,
	    Existent,
	    Unavailable = Empty,
	    OnPayments = Existent
    }
}
