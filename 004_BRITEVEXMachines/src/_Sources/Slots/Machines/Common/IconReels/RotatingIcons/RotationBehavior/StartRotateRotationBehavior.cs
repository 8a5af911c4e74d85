/*
 * Prepares a cell on its StartRequested step. The leading icon comes from the initial source at
 * the cell's top-left, and the trailing icon comes from the second source one cell height above,
 * so acceleration can slide both down. It returns Starting, though the provider moves
 * StartRequested to Starting whatever the status.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    //starts initial rotation bu setting proper leading/trailing, so usual rotation will interpolate to rotation?source
    public class StartRotateRotationBehavior : IRotationBehavior
    {
        private RotationGrid _rotationGrid;
        private IRotatingIconSource _initialSource;
        private IRotatingIconSource _rotationSource;
        
        public StartRotateRotationBehavior(RotationGrid rotationGrid, IRotatingIconSource initialSource, IRotatingIconSource rotationSource)
        {
            _rotationGrid = rotationGrid;
            _initialSource = initialSource;
            _rotationSource = rotationSource;
        }

        public RotatingItemStatus Apply(int currentIndex, GameTime time)
        {
            var cell = _rotationGrid.GetLocalCell(currentIndex);
            
            _rotationGrid.SetLeading(currentIndex, RotationGridUtils.ReadSourceByIndex(currentIndex, _rotationGrid, _initialSource));
            // The position is set after SetLeading, because SetLeading replaces the whole icon
            // record.
            _rotationGrid.SetLeadingPosition(currentIndex, new Vector2D(cell.X, cell.Y));

            _rotationGrid.SetTrailing(currentIndex, RotationGridUtils.ReadSourceByIndex(currentIndex, _rotationGrid, _rotationSource));
            _rotationGrid.SetTrailingPosition(currentIndex, new Vector2D(cell.X, cell.Y-cell.Height));

            return RotatingItemStatus.Starting;
        }
    }
}
