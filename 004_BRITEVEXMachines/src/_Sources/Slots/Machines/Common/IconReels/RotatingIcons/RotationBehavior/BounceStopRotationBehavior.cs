/*
 * Moves a cell during Stopping along a Back ease-out over the deceleration duration and reports
 * Stopped once the timer reaches it. Whenever the leading icon reaches the cell's bottom edge, the
 * next icon is still pulled from the given source.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public class BounceStopRotationBehavior : IRotationBehavior
    {
        private readonly IRotatingIconSource _rotationSource;
        private readonly RotationGrid _rotationGrid;
        
        public BounceStopRotationBehavior(RotationGrid rotationGrid, IRotatingIconSource rotationSource)
        {
            _rotationGrid = rotationGrid;
            _rotationSource = rotationSource;
        }

        public RotatingItemStatus Apply(int currentIndex, GameTime time)
        {
            var context = RotationBehaviorUtils.PrepareBounceStopContext(currentIndex, _rotationGrid, time);
            var resultStatusCode = 
                RotationGridUtils.IstDecelerationComplete(currentIndex, _rotationGrid) ? RotatingItemStatus.Stopped : RotatingItemStatus.Stopping;

            //update source if next icon required
            if (RotationGridUtils.IsNextIconRequired(context.Cell, context.NextLeadingPosition))
            {
                _rotationGrid.PromoteTrailingToLeading(currentIndex, RotationGridUtils.ReadSourceByIndex(currentIndex, _rotationGrid, _rotationSource));
                //apply step once more, as bounce should continue from trailing icon
                Vector2D prevPosition = _rotationGrid.GetLeadingPosition(currentIndex);
                // The promoted icon sits one cell above the old leading one, so the step is
                // applied from its own position.
                context.NextLeadingPosition = RotationBehaviorUtils.RotateY(prevPosition, context.Step);
            }

            RotationBehaviorUtils.ApplyContext(currentIndex, context);
            return resultStatusCode;
        }
    }
}
