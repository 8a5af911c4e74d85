/*
 * Scroll area that shows a parallax scene built from a layout config. Its content size is the
 * config's rectangle scaled to cover the viewport. On initialize it builds one container per layer
 * and one factory node per item, then hands the layers to a ParallaxLayout. It also binds data
 * items into the children of the "layer_points" node and resets progress to 0. Every scroll passes
 * the content offset, as a 0..1 fraction per axis, to the layout, which moves the layers on the
 * next frame pulse. Progress maps one number onto the scroll axis and is reversed for right-left
 * and bottom-top directions.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.View.ParallaxLayout.Data;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public class ParallaxNode : ScrollAreaNode
    {
        private readonly ParallaxDataBinding _dataBinding;
        private readonly ParallaxLayout _parallaxLayout;
        private readonly IParallaxLayoutNodeFactory _layoutNodeFactory;
        private readonly ParallaxLayoutConfig _layoutConfig;
        private readonly ContainerNode _layersRoot;
        private readonly bool _invertScroll;
        private readonly ParallaxScrollDirection _scrollDirection;

        public ParallaxNode(
            Game game, 
            Size viewportSise, 
            IDataViewBinding dataViewBinding, 
            IParallaxLayoutNodeFactory layoutNodeFactory, 
            ParallaxLayoutConfig layoutConfig,
            ParallaxScrollDirection scrollDirection)
            : base(game, CalculateContentSize(layoutConfig, viewportSise))
        {
            ViewportSize = viewportSise;
            _layoutConfig = layoutConfig;
            _layoutNodeFactory = layoutNodeFactory;
            _parallaxLayout = new ParallaxLayout(FramePulse);
            _layersRoot = new ContainerNode(Game);
            AddChild(_layersRoot);
            // The layers root takes the content view's bounds, which ParallaxLayout later reads as
            // the content size.
            _layersRoot.BoundingRect = ContentView.BoundingRect;
            _dataBinding = new ParallaxDataBinding(dataViewBinding);
            _scrollDirection = scrollDirection;
            // Right-left and bottom-top use inverted progress, so progress 0 sits at the far end
            // of the content.
            _invertScroll = _scrollDirection == ParallaxScrollDirection.RightLeft ||
                            _scrollDirection == ParallaxScrollDirection.BottomTop;
        }

        public IEnumerable<object> Source
        {
            get { return _dataBinding.Source; }
            set { _dataBinding.Source = value; }
        }

        public bool IsHorizontalScroll
        {
            get
            {
                return _scrollDirection == ParallaxScrollDirection.LeftRight || 
                       _scrollDirection == ParallaxScrollDirection.RightLeft;
            }
        }

        public bool IsInvertScroll
        {
            get
            {
                return _invertScroll;
            }
        }

        public float Progress
        {
            get
            {
                float result;
                // Only the scroll axis is read, divided by the scroll range, which is at least 1
                // so content no larger than the viewport gives 0 rather than dividing by zero. For
                // example, width 3000, viewport 1000 and offset 500 give 0.25, or 0.75 when
                // inverted.
                if (IsHorizontalScroll)
                {
                    result = ContentOffset.X / Math.Max(1, ContentSize.Width - ViewportSize.Width);
                }
                else
                {
                    result = ContentOffset.Y / Math.Max(1, ContentSize.Height - ViewportSize.Height);
                }

                if (_invertScroll)
                {
                    result = 1 - result;
                }

                return result;
            }
            set
            {
                // Both axes are set to the same fraction of their scroll range, and the range
                // never goes below 1.
                float scrollParam = _invertScroll ? 1 - value : value;
                float x = scrollParam * Math.Max(1, ContentSize.Width - ViewportSize.Width);
                float y = scrollParam * Math.Max(1, ContentSize.Height - ViewportSize.Height);
                ContentOffset = new Vector2D(x, y);
                // OnScroll is called directly to pass the new offset to the layout. In
                // OnInitialize this runs before the Scroll handler is attached.
                OnScroll(Vector2D.Zero);
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Order matters: the layer nodes must exist before ParallaxLayout.Initialize wraps the
            // layers root's children and before "layer_points" is looked up.
            BuildHierarchy(_layoutConfig);
            // The visibility margin is 10% of the viewport on each side for horizontal scrolling
            // and 30% for vertical. For example, a 1000x600 horizontal viewport gets 100x60
            // margins.
            float margin = IsHorizontalScroll ? 0.1f : 0.3f;
            _parallaxLayout.Initialize(_layersRoot, 
                new Vector2D(ViewportSize.Width, ViewportSize.Height),
                new Vector2D(ViewportSize.Width*margin, ViewportSize.Height*margin),
                _invertScroll);
            // The slots for data items are the container children of the node with Id
            // "layer_points"; BuildHierarchy assigns Ids from layer and item names.
            var pointContainer = _layersRoot.FindById("layer_points") as ContainerNode;
            _dataBinding.Initialize(pointContainer);
            Progress = 0f;
            Scroll += OnScroll;
        }

        protected override void OnDeinitialize()
        {
            // Only the data binding is torn down here; the scroll handler and the layout's pulse
            // subscription are released in Dispose.
            _dataBinding.DeInitialize();
            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Scroll -= OnScroll;
                _parallaxLayout.Dispose();
            }
            base.Dispose(disposing);
        }

        public void BuildHierarchy(ParallaxLayoutConfig layoutConfig)
        {
            // Every rectangle is scaled by the same factor as the content size, so the config's
            // layout rectangle maps onto the whole content.
            var layoutScaleFactor = CalculateLayoutScaleFactor(layoutConfig, ViewportSize);
            foreach (var layerConfig in layoutConfig.Layers)
            {
                var layerNode = new ContainerNode(Game) { Id = layerConfig.Name };
                var layerBounds = NormalizeLayerRect(layerConfig.Rect, layoutScaleFactor);
                layerNode.BoundingRect = layerBounds;
                // The position is set to the bounds' top-left corner, which ParallaxLayoutLayer
                // later records as the layer's rest position.
                layerNode.TransformModel.Position = layerNode.BoundingRect.Position();
                foreach (var layerItemConfig in layerConfig.Items)
                {
                    var itemNode = _layoutNodeFactory.CreateNode(layerItemConfig);
                    itemNode.Id = layerItemConfig.Name;
                    // Item bounds are made relative to their layer by subtracting the scaled layer
                    // position.
                    itemNode.BoundingRect = NormalizeLayerItemRect(layerItemConfig.Rect, layoutScaleFactor, layerBounds);

                    layerNode.AddChild(itemNode);
                    itemNode.TransformModel.Position = itemNode.BoundingRect.Position();
                }
                _layersRoot.AddChild(layerNode);
            }
        }

        /// <summary>
        /// Each value is scaled and then truncated toward zero; for example, x 101 with factor 0.5
        /// gives 50.
        /// </summary>
        private Rectangle NormalizeLayerRect(Rectangle origin, float scaleFactor)
        {
            return new Rectangle((int)(origin.X * scaleFactor), 
                    (int)(origin.Y * scaleFactor), 
                    (int)(origin.Width * scaleFactor),
                    (int)(origin.Height * scaleFactor));
        }

        /// <summary>
        /// Item rectangles are in layout coordinates, so the scaled layer position is subtracted.
        /// For example, item x 400, layer x 200 and factor 1.5 give 600 - 300 = 300 within the
        /// layer.
        /// </summary>
        private Rectangle NormalizeLayerItemRect(Rectangle origin, float scaleFactor, Rectangle parentScaled)
        {
            return new Rectangle(
                 (int)(origin.X*scaleFactor) - parentScaled.X,
                 (int)(origin.Y*scaleFactor) - parentScaled.Y,
                (int)(origin.Width * scaleFactor),
                (int)(origin.Height * scaleFactor));
        }

        private void OnScroll(Vector2D p)
        {
            // Both axes are passed as plain fractions of their scroll range, without inversion.
            // Inverse directions are handled by the offset ranges ParallaxLayout gives each layer,
            // and each layer clamps the values.
            float onlyParallaxScale = ContentOffset.X / Math.Max(1, ContentSize.Width - ViewportSize.Width);
            float y = ContentOffset.Y / Math.Max(1, ContentSize.Height - ViewportSize.Height);
            _parallaxLayout.UpdateProgress(new Vector2D(onlyParallaxScale, y));
        }

        /// <summary>
        /// The larger ratio is used so the scaled layout covers the viewport on both axes. For
        /// example, layout 2000x1000 and viewport 1000x800 give max(0.5, 0.8) = 0.8.
        /// </summary>
        private static float CalculateLayoutScaleFactor(ParallaxLayoutConfig layoutConfig, Size viewportSise)
        {
            var layoutBounds = layoutConfig.Rect;
            return Math.Max(viewportSise.Width / (float)layoutBounds.Width,
                viewportSise.Height / (float)layoutBounds.Height);
        }

        /// <summary>
        /// Called from the constructor's base call; the example layout above becomes 1600x800
        /// content, truncated to whole pixels.
        /// </summary>
        private static Size CalculateContentSize(ParallaxLayoutConfig layoutConfig, Size viewportSise)
        {
            float layoutScaleFactor = CalculateLayoutScaleFactor(layoutConfig, viewportSise);
            return new Size((int)(layoutConfig.Rect.Width * layoutScaleFactor), 
                (int)(layoutConfig.Rect.Height * layoutScaleFactor));
        }
    }
}
