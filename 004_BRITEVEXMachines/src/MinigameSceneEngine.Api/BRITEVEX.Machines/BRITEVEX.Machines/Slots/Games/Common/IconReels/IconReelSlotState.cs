/*
 * States of an icon reel slot; None is zero, the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels
{
	public enum IconReelSlotState
	{
		None,
		Idle,
		Animating,
		Stopping
	}
}
