using System;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.VideoPlayer
{
    /// <summary>
    /// Places a video node in an area (the screen's projection or a view's place): scaled evenly to fit the part of
    /// the area the caller allows, and centred in it.
    /// </summary>
    public static class VideoPlayerAlignmentHelper
    {
        /// <summary>
        /// The even scale that fits a video of <paramref name="videoSize"/> into <paramref name="maxVisibleCoefficient"/>
        /// of the area's width and height (1: the whole area); 1 for a video of no size.
        /// </summary>
        public static float CalcVideoScaleFactor(RectangleF area, Size videoSize, float maxVisibleCoefficient)
        {
            if (videoSize.Width <= 0 || videoSize.Height <= 0)
                return 1f;
            var scaleX = area.Width * maxVisibleCoefficient / videoSize.Width;
            var scaleY = area.Height * maxVisibleCoefficient / videoSize.Height;
            return Math.Min(scaleX, scaleY);
        }

        /// <summary>
        /// Gives the node the video's bounds, its centre as origin, the scale, and the area's centre as position.
        /// </summary>
        public static void ConfigureVideoObject(AbstractNode videoObject, Size videoSize, RectangleF area, float scaleFactor)
        {
            videoObject.BoundingRect = new Rectangle(0, 0, videoSize.Width, videoSize.Height);
            videoObject.TransformModel.Origin = new Vector2D(videoSize.Width / 2f, videoSize.Height / 2f);
            videoObject.TransformModel.Scale = new Vector2D(scaleFactor, scaleFactor);
            videoObject.TransformModel.Position = new Vector2D(area.X + area.Width / 2f, area.Y + area.Height / 2f);
        }
    }
}
