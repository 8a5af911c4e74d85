/*
 * Positions one layer node from scroll progress. Initialize records the node's starting position
 * and the range of offsets the layer may move through. UpdateLayout places the node at its start
 * minus an offset interpolated linearly between that minimum and maximum by the clamped progress.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Utils;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public class ParallaxLayoutLayer
    {
        public ParallaxLayoutLayer(AbstractNode node)
        {
            Node = node;
        }
        public AbstractNode Node { get; }

        private Vector2D _initNodePos;
        private Vector2D _maxLayerOffset;
        private Vector2D _minLayerOffset;

        public void Initialize(Rectangle layerBounds, Vector2D viewportSize, Vector2D contentSize, bool inverseScroll)
        {
            var layerSize = new Vector2D(layerBounds.Width, layerBounds.Height);
            var layerPos = layerBounds.Position();
            _initNodePos = Node.TransformModel.Position;
            // Normal direction: offsets run from 0 up to how far the layer, counting its own
            // position, extends past the viewport. For example, a 3000-wide layer at x 0 in a
            // 1000-wide viewport moves from 0 to 2000.
            if (!inverseScroll)
            {
                _minLayerOffset = new Vector2D(0, 0);
                float maxOffsetX = Math.Max(0f, layerSize.X - viewportSize.X + layerPos.X);
                float maxOffsetY = Math.Max(0f, layerSize.Y - viewportSize.Y + layerPos.Y);
                _maxLayerOffset = new Vector2D(maxOffsetX, maxOffsetY);
            }
            else
            {
                // Inverse direction: the maximum is how far the whole content extends past the
                // viewport. The minimum is the smaller of that distance and the layer's position.
                var scrollDistance = contentSize - viewportSize;
                float maxOffsetX = Math.Max(0f, scrollDistance.X);
                float maxOffsetY = Math.Max(0f, scrollDistance.Y);
                _maxLayerOffset = new Vector2D(maxOffsetX, maxOffsetY);
                float minOffsetX = Math.Min(scrollDistance.X, layerPos.X);
                float minOffsetY = Math.Min(scrollDistance.Y, layerPos.Y);
                _minLayerOffset = new Vector2D(minOffsetX, minOffsetY);
            }
        }

        public void UpdateLayout(Vector2D progress)
        {
            // Progress is clamped to 0..1 on each axis, so the node stays within the range set at
            // Initialize. For example, progress 0.5 with range 0..2000 moves the node 1000 left of
            // its start.
            var p = new Vector2D(MathHelper.Clamp(progress.X, 0f, 1f), MathHelper.Clamp(progress.Y, 0f, 1f));
            float x = _minLayerOffset.X + p.X * (_maxLayerOffset.X - _minLayerOffset.X);
            float y = _minLayerOffset.Y + p.Y * (_maxLayerOffset.Y - _minLayerOffset.Y);
            var offset = new Vector2D(x, y);
            var nodePos = _initNodePos - offset;
            Node.TransformModel.Position = nodePos;
        }
    }
}
