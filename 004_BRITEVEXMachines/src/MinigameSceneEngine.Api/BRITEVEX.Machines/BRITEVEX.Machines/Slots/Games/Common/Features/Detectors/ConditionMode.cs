/*
 * Chooses whether all conditions or any one must return true.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
	public enum ConditionMode
	{
		AllReturnTrue,
		AnyReturnsTrue
	}
}
