/*
 * Returns a rotating item's status for an index and game time.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
	public interface IRotationBehavior
	{
		RotatingItemStatus Apply(int currentIndex, GameTime time);
	}
}
