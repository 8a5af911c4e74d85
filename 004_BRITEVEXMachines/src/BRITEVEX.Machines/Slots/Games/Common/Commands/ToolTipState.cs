/*
 * Tooltip command state: None (0), Shown (1) and Closed (2).
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public enum ToolTipState
	{
        None,
		Shown,
		Closed
	}
}
