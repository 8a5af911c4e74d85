/*
 * Moves parallax layers on every frame pulse and hides items that lie outside the viewport.
 * Initialize wraps each child of the content node as a layer and gives it an offset range. It also
 * records the grandchildren under container layers as the items whose visibility is checked.
 * UpdateProgress only stores the progress; the next pulse applies it to every layer and then
 * recomputes item visibility. Pulses that arrive before Initialize do nothing, and Dispose
 * unsubscribes from the pulse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Utils;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public class ParallaxLayout : IDisposable
    {
        private readonly IFramePulse _framePulse;
        private ContainerNode _contentNode;
        private List<ParallaxLayoutLayer> _layers;
        private Vector2D _progress;
        private AbstractNode[] _visibilityControlItems;
        private Rectangle _visibilityRect;
        private bool _inverseScroll;

        public ParallaxLayout(IFramePulse framePulse)
        {
            _framePulse = framePulse;
            _framePulse.FramePulsate += OnFramePulsate;
        }

        public void Dispose()
        {
            _framePulse.FramePulsate -= OnFramePulsate;
        }

        public void Initialize(
            ContainerNode contentNode,
            Vector2D viewportSize,
            Vector2D margin,
            bool inverseScroll)
        {
            _contentNode = contentNode;
            _inverseScroll = inverseScroll;
            // The visibility rectangle is the viewport grown by the margin on every side, placed
            // at the content node's world position minus the margin. For example, a 1000x600
            // viewport with a 100x60 margin gives a 1200x720 rectangle. The rectangle is fixed at
            // Initialize and is not moved later.
            _visibilityRect = new Rectangle((_contentNode.TransformModel.WorldTransform.Position - margin), 
                new Size((int)(viewportSize.X + 2*margin.X), (int)(viewportSize.Y + 2*margin.Y)));
            _layers = _contentNode.Children.Select(lNode => new ParallaxLayoutLayer(lNode)).ToList();
            _visibilityControlItems = _contentNode.Children.OfType<ContainerNode>().
                Where(c => c != null).SelectMany(c => c.Children).ToArray();
            foreach (var layer in _layers)
            {
                var layerBounds = layer.Node.BoundingRect;
                var contentNodeSize = contentNode.BoundingRect.Size;
                var contentSize = new Vector2D(contentNodeSize.Width, contentNodeSize.Height);
                // Every layer gets the same viewport and content size; only its own bounds differ.
                layer.Initialize(layerBounds, viewportSize, contentSize, _inverseScroll);
            }
        }

        public void UpdateProgress(Vector2D progress)
        {
            _progress = progress;
        }

        private void OnFramePulsate(float dt)
        {
            if (_layers == null)
            {
                return;
            }
            for (int index = 0; index < _layers.Count; index++)
            {
                _layers[index].UpdateLayout(_progress);
            }
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            for (int i = 0; i < _visibilityControlItems.Length; i++)
            {
                var node = _visibilityControlItems[i];
                var r = new Rectangle(node.TransformModel.WorldTransform.Position, node.BoundingRect.Size);
                // Each item is checked with its current world position and bounding size, so it is
                // hidden as soon as its box no longer overlaps the margin-grown viewport.
                node.Visible = HasIntersection(_visibilityRect, r);
            }
        }

        /// <summary>
        /// The comparisons are strict, so rectangles that only touch at an edge do not count as
        /// intersecting.
        /// </summary>
        public bool HasIntersection(Rectangle rect1, Rectangle rect2)
        {
            return (rect1.X < rect2.X + rect2.Width && rect2.X < rect1.X + rect1.Width &&
                    rect1.Y < rect2.Y + rect2.Height && rect2.Y < rect1.Y + rect1.Height);
        }
    }
}
