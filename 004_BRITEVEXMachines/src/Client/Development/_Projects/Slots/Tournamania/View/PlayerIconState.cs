/*
 * Player icon states across a flip: start, normal, finish.
 */
namespace BRITEVEX.Machines.Tournamania.View
{
	internal enum PlayerIconState
	{
		FlipStart,
		Normal,
		FlipFinish
	}
}
