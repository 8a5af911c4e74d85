/*
 * Small queries over a cell's state that the behaviors share: reading a cell's next icon from a
 * source, and testing position and timer thresholds.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    //helper functions, that might be reused in many different places
    public static class RotationGridUtils
    {
        /// <summary>
        /// Sources are addressed by reel and line, so the linear index is converted back first.
        /// </summary>
        public static IconsInfo ReadSourceByIndex(int currentIndex, RotationGrid rotationGrid, IRotatingIconSource source)
        {
            int reel, line;
            rotationGrid.GetPositionFromIndex(currentIndex, out reel, out line);
            return source.GetNextIcon(reel, line);
        }

        /// <summary>
        /// The test is inclusive: with cell Y 50 and height 100, an icon at Y 150 already needs the
        /// next icon.
        /// </summary>
        public static bool IsNextIconRequired(RectangleF cell, Vector2D iconPosition)
        {
            double maximumIconY = cell.Y + cell.Height;
            return iconPosition.Y >= maximumIconY;
        }

        /// <summary>
        /// Uses ≥, so a zero duration counts as complete on the first check.
        /// </summary>
        public static bool IstDecelerationComplete(int currentIndex, RotationGrid rotationGrid)
        {
            var duration = rotationGrid.GetDecelerationTimeDuration(currentIndex);
            var decelerationTimePosition = rotationGrid.GetDecelerationTimePosition(currentIndex);
            return decelerationTimePosition >= duration;
        }  
        
        public static bool IsAccelerationComplete(int currentIndex, RotationGrid rotationGrid)
        {
            var duration = rotationGrid.GetAccelerationTimeDuration(currentIndex);
            var decelerationTimePosition = rotationGrid.GetAccelerationTimePosition(currentIndex);
            return decelerationTimePosition >= duration;
        }
    }
}
