/*
 * Final step of a stop: snaps the leading icon to the cell's top-left and the trailing icon one
 * cell above, then returns Stop, which the provider turns into Idle.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public class StopRotateRotationBehavior : IRotationBehavior
    {
        private RotationGrid _rotationGrid;
        
        public StopRotateRotationBehavior(RotationGrid rotationGrid)
        {
            _rotationGrid = rotationGrid;
        }

        public RotatingItemStatus Apply(int currentIndex, GameTime time)
        {
            var context = RotationBehaviorUtils.PrepareStopContext(currentIndex, _rotationGrid);
            RotationBehaviorUtils.ApplyContext(currentIndex, context);

            return RotatingItemStatus.Stop;
        }
    }
}
