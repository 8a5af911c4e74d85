/*
 * Does nothing for a cell and returns None, so GetNextPhase leaves an Idle cell Idle.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public class IdleRotationBehavior : IRotationBehavior
    {
        public RotatingItemStatus Apply(int currentIndex, GameTime time)
        {
            //just skip, doing nothing
            return RotatingItemStatus.None;
        }
    }
}
