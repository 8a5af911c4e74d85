/*
 * Moves a cell's icons during Starting so the leading icon follows a cubic ease-in over the
 * acceleration duration, reporting Started once that timer reaches its duration, which the
 * provider turns into Rotating.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public class AccelerateRotationBehavior : IRotationBehavior
    {
        private readonly RotationGrid _rotationGrid;
        
        public AccelerateRotationBehavior(RotationGrid rotationGrid)
        {
            _rotationGrid = rotationGrid;
        }

        public RotatingItemStatus Apply(int currentIndex, GameTime time)
        {
            //accelerate rotation for cell
            var context = RotationBehaviorUtils.PrepareAccelerationContext(currentIndex, _rotationGrid, time);
            var resultStatusCode = RotationGridUtils.IsAccelerationComplete(currentIndex, _rotationGrid) ? RotatingItemStatus.Started : RotatingItemStatus.Starting;
            RotationBehaviorUtils.ApplyContext(currentIndex, context);
            return resultStatusCode;
        }
    }
}
