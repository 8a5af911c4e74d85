/*
 * Fits a video node into a rectangle. One method picks a uniform scale so the video fits within a
 * fraction of the area, and the other centres the node on the area at that scale.
 */
using System;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.VideoPlayer
{
    public static class VideoPlayerAlignmentHelper
    {
        public static float CalcVideoScaleFactor(RectangleF area, Size videoSize, float maxVisibleCoefficient)
        {
            if (videoSize.Width <= 0 || videoSize.Height <= 0)
                return 1f;
            var scaleX = area.Width * maxVisibleCoefficient / videoSize.Width;
            var scaleY = area.Height * maxVisibleCoefficient / videoSize.Height;
            // The smaller ratio keeps the aspect and makes both sides fit. For area 1000x500,
            // video 1920x1080 and coefficient 1, the ratios are min(0.52, 0.46), so the scale is
            // 0.46.
            return Math.Min(scaleX, scaleY);
        }

        public static void ConfigureVideoObject(AbstractNode videoObject, Size videoSize, RectangleF area, float scaleFactor)
        {
            videoObject.BoundingRect = new Rectangle(0, 0, videoSize.Width, videoSize.Height);
            videoObject.TransformModel.Origin = new Vector2D(videoSize.Width / 2f, videoSize.Height / 2f);
            videoObject.TransformModel.Scale = new Vector2D(scaleFactor, scaleFactor);
            videoObject.TransformModel.Position = new Vector2D(area.X + area.Width / 2f, area.Y + area.Height / 2f);
        }
    }
}
