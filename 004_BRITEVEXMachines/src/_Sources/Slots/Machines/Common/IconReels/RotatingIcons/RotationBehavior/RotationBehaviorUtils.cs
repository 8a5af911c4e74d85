/*
 * Builds one frame's motion for a cell as a RotationContext and writes it back to the grid. Each
 * Prepare method reads the cell's local rectangle and the leading icon's position, works out a
 * vertical step and, for the timed phases, advances the stored timer. ApplyContext then moves the
 * leading icon to the new position and keeps the trailing icon one cell height above it. Only Y
 * changes; X is carried through.
 */
using Evtero;
using Evtero.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public static class RotationBehaviorUtils
    {
        public static RotationContext PrepareAccelerationContext(int currentIndex, RotationGrid rotationGrid, GameTime time)
        {
            var duration = rotationGrid.GetAccelerationTimeDuration(currentIndex);
            var accelerationTimePosition = rotationGrid.GetAccelerationTimePosition(currentIndex);

            //check and correct timer if duration passed
            float timePosition = accelerationTimePosition + (float) time.ElapsedTime.TotalMilliseconds;
            if (timePosition > duration)
            {
                timePosition = duration; //setting timestamp to last frame
            }

            RectangleF cell = rotationGrid.GetLocalCell(currentIndex);
            
            // The ease returns an absolute Y computed from cell.Y and cell.Height; the step is its
            // distance from the leading icon's current Y, e.g. eased 30 with leading at 20 gives
            // 10.
            float step = Tweeners.Cubic.EaseIn(timePosition / duration, cell.Y, cell.Height) - rotationGrid.GetLeadingPosition(currentIndex).Y;
            
            Vector2D leadingPosition = rotationGrid.GetLeadingPosition(currentIndex);
            Vector2D nextLeadingPosition = RotateY(leadingPosition, step);

            rotationGrid.SetAccelerationTimePosition(currentIndex, timePosition);

            return new RotationContext(rotationGrid, step, cell, leadingPosition, nextLeadingPosition);
        }

        public static RotationContext PrepareRotationContext(int currentIndex, RotationGrid rotationGrid)
        {
            // Speed is used directly as the step, so motion per Update does not depend on frame
            // time.
            var step = rotationGrid.GetSpeed(currentIndex);
            var cell = rotationGrid.GetLocalCell(currentIndex);

            Vector2D leadingPosition = rotationGrid.GetLeadingPosition(currentIndex);
            Vector2D nextLeadingPosition = RotateY(leadingPosition, step);
            
            return new RotationContext(rotationGrid, step, cell, leadingPosition, nextLeadingPosition);
        }

        public static RotationContext PrepareBounceStopContext(int currentIndex, RotationGrid rotationGrid, GameTime time)
        {
            var duration = rotationGrid.GetDecelerationTimeDuration(currentIndex);
            var decelerationTimePosition = rotationGrid.GetDecelerationTimePosition(currentIndex);
            
            //check and correct timer if duration passed
            float timePosition = decelerationTimePosition + (float) time.ElapsedTime.TotalMilliseconds;
            if (timePosition > duration)
            {
                timePosition = duration; //setting timestamp to last frame
            }

            RectangleF cell = rotationGrid.GetLocalCell(currentIndex);
            
            // The curve is sampled at the previous and the new timer values; the previous sample
            // tells whether the curve has already passed the cell's bottom edge.
            float hardStepPosition = Tweeners.Back.EaseOut(decelerationTimePosition / duration, cell.Y, cell.Height);
            float nextPosition = Tweeners.Back.EaseOut(timePosition / duration, cell.Y, cell.Height);
            float currentPosition = rotationGrid.GetLeadingPosition(currentIndex).Y;
            
            //correcting if passerd already more than should (to prevent motion through whole reelset)
            bool hardStep = hardStepPosition >= cell.Y + cell.Height;
            // Past that edge the trailing icon has been promoted and sits one cell higher than the
            // curve. Example: cell Y 0, height 100, previous sample 104, next 102, leading at 4
            // gives (102 − 4) − 100 = −2, moving the icon up to 2.
            float hardStepCorrection = hardStep ? cell.Height : 0; //if taken steps was bigger than needed, then move back 1 cell upper
            
            float step = (nextPosition - currentPosition) - hardStepCorrection;
            Vector2D leadingPosition = rotationGrid.GetLeadingPosition(currentIndex);
            Vector2D nextLeadingPosition = RotateY(leadingPosition, step);

            rotationGrid.SetDecelerationTimePosition(currentIndex, timePosition);

            return new RotationContext(rotationGrid, step, cell, leadingPosition, nextLeadingPosition);
        }

        public static RotationContext PrepareStopContext(int currentIndex, RotationGrid rotationGrid)
        {
            var cell = rotationGrid.GetLocalCell(currentIndex);
            // A zero step with leading at the cell's top-left snaps the icon into the cell;
            // ApplyContext then puts the trailing icon one cell above.
            Vector2D zero = cell.Position;
            return new RotationContext(rotationGrid, 0, cell, zero, zero);
        }

        public static void ApplyContext(int currentIndex, RotationContext context)
        {
            //set leading and trailing according to next position
            context.RotationGrid.SetLeadingPosition(currentIndex, context.NextLeadingPosition);
            context.RotationGrid.SetTrailingPosition(currentIndex, new Vector2D(context.NextLeadingPosition.X, context.NextLeadingPosition.Y - context.Cell.Height));            
        }

        public static Vector2D RotateY(Vector2D position, float step)
        {
            return new Vector2D(position.X, position.Y + step);
        }
    }
}
