/*
 * Popup visibility. Closed is the default 0.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
	public enum PopupState
	{
		Closed,
		Shown
    }
}
