/*
 * Carries one frame's motion for one cell from a Prepare method to ApplyContext: the grid, step,
 * local cell, and leading position before and after the step. Only NextLeadingPosition is
 * writable, so a behavior can redo the step after promoting an icon.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public struct RotationContext
    {
        public readonly RotationGrid RotationGrid;
        public readonly float Step;
        public readonly RectangleF Cell;
        public readonly Vector2D LeadingPosition;
        public Vector2D NextLeadingPosition; //according to step (note that after context initialization, it can be different)
        
        public RotationContext(RotationGrid rotationGrid, float step, RectangleF cell, Vector2D leadingPosition, Vector2D nextLeadingPosition)
        {
            RotationGrid = rotationGrid;
            Step = step;
            Cell = cell;
            LeadingPosition = leadingPosition;
            NextLeadingPosition = nextLeadingPosition;
        }   
    }
}
