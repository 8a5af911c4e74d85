/*
 * Moves a cell's icons down by its speed on each Update, with no time scaling, and pulls a new
 * icon from its source each time the leading icon reaches the cell's bottom edge. The provider
 * uses it for Rotating with the rotation source and for StopRequested with the stop source.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public class LinearRotationBehavior : IRotationBehavior
    {
        private readonly IRotatingIconSource _rotationSource;
        private readonly RotationGrid _rotationGrid;
        
        public LinearRotationBehavior(RotationGrid rotationGrid, IRotatingIconSource rotationSource)
        {
            _rotationGrid = rotationGrid;
            _rotationSource = rotationSource;
        }

        public RotatingItemStatus Apply(int currentIndex, GameTime time)
        {
            var context = RotationBehaviorUtils.PrepareRotationContext(currentIndex, _rotationGrid);
            // Example: with cell Y 0, height 100, leading at 95 and speed 10, the next Y is 105,
            // so this is a Swap; the trailing icon at −5 is promoted and moved to 5.
            var resultStatusCode = RotationGridUtils.IsNextIconRequired(context.Cell, context.NextLeadingPosition) ? RotatingItemStatus.Swap : RotatingItemStatus.Rotating;

            //update source if next icon required
            if (resultStatusCode == RotatingItemStatus.Swap)
            {
                _rotationGrid.PromoteTrailingToLeading(currentIndex, RotationGridUtils.ReadSourceByIndex(currentIndex, _rotationGrid, _rotationSource));
                //apply step once more, as trailing was promoted to leading
                Vector2D prevPosition = _rotationGrid.GetLeadingPosition(currentIndex);
                context.NextLeadingPosition = RotationBehaviorUtils.RotateY(prevPosition, context.Step);
            }

            RotationBehaviorUtils.ApplyContext(currentIndex, context);
            return resultStatusCode;
        }
    }
}
