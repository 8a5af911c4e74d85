/*
 * Virtualizes a scroll area: only items whose rectangles meet the viewport get a view element, and
 * views that leave it are detached and pooled per data type for reuse. SetData first returns
 * current elements to the pool. It then measures one resolved view for each data type not seen
 * before, wraps every data item, and runs the visibility pass. That pass also runs on every Scroll
 * event. Item rectangles come from each data item's X and Y plus the content view's current
 * offset, sized by the per-type hint.
 */
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYDENOR.Common.UI.ContentScroll
{
    public class ContentScrollNode : ScrollAreaNode
    {
        /// <summary>
        /// Pairs one data item with the element currently showing it. Element is null while the
        /// item is outside the viewport.
        /// </summary>
        private class ContentViewItem
        {
            public readonly IContentScrollData Value;
            public IContentScrollElement Element;

            public ContentViewItem(IContentScrollData value)
            {
                Value = value;
            }
        }

        private readonly IContentScrollBinding _binding;
        private IContentScrollData[] _data;
        private readonly List<ContentViewItem> _viewItems = new List<ContentViewItem>();
        /// <summary>
        /// Size hints are measured once per data type and kept across SetData calls. Every view of
        /// a type is assumed to have the size of the first one measured.
        /// </summary>
        private readonly Dictionary<Type, Size> _sizeHints = new Dictionary<Type, Size>();
        private readonly Dictionary<Type, List<IContentScrollElement>> _elementsPool = new Dictionary<Type, List<IContentScrollElement>>();

        /// <summary>
        /// Position shifts the visibility rectangle and Size grows it, so items just outside the
        /// viewport can keep or get views.
        /// </summary>
        public Rectangle ViewportOffset { get; set; } = Rectangle.Empty;

        public ContentScrollNode(Game game, IContentScrollBinding binding) 
            : base(game, size: Size.Empty)
        {
            _binding = binding;
            Scroll += (offset) =>
            {
                UpdateViewElements();
            };
        }

        public void SetData(IContentScrollData[] data)
        {
            _data = data;
            ResetState();
            SetupSizeHints();
            CreateViewItemNodes();
            UpdateViewElements();
        }

        private void ResetState()
        {
            foreach (var viewItem in _viewItems)
            {
                var type = viewItem.Value.Data.GetType();
                if (viewItem.Element != null)
                {
                    ReturnNodeToPoolSafe(type, viewItem.Element);
                    viewItem.Element = null;
                }
            }

            _viewItems.Clear();
        }

        /// <summary>
        /// The view resolved for measuring goes straight into the pool. The first visible item of
        /// that type reuses it instead of resolving again.
        /// </summary>
        private void SetupSizeHints()
        {
            foreach (var data in _data)
            {
                var type = data.Data.GetType();
                if (!_sizeHints.ContainsKey(type))
                {
                    if (!_elementsPool.ContainsKey(type))
                    {
                        _elementsPool[type] = new List<IContentScrollElement>();
                    }
                    
                    var view = _binding.Resolve(type);
                    _elementsPool[type].Add(view);
                    _sizeHints[type] = view.ViewItem.BoundingRect.Size;
                }
            }
        }

        private void UpdateViewElements()
        {
            var globalBounds = new Rectangle(new Point(), ViewportSize);
            
            foreach (var viewItem in _viewItems)
            {
                var type = viewItem.Value.Data.GetType();
                var sizeHint = GetSizeHintByType(type);
                 
                var itemOffset = new Point(
                    (int) (viewItem.Value.X + ContentView.TransformModel.PositionX), 
                    (int) (viewItem.Value.Y + ContentView.TransformModel.PositionY));

                // Example: ViewportSize 400x300 and ViewportOffset (-50, -50, 100, 100) give a
                // rectangle from (-50, -50) sized 500x400. An item at Y 600 with content offset Y
                // -350 and height 100 spans 250 to 350, so it still counts as visible.
                var fixedGlobal = new Rectangle(
                    globalBounds.Position()
                        + ViewportOffset.Position(),
                    globalBounds.Size 
                    + ViewportOffset.Size);
                
                var itemBounds = new Rectangle(itemOffset, sizeHint);
                
                var viewportInter = Rectangle.Intersects(fixedGlobal, itemBounds);

                if (viewportInter)
                {
                    if (viewItem.Element == null)
                    {
                        CreateOrGetView(viewItem);
                        // Position is set only when an element is attached. An item that stays
                        // visible keeps its element untouched.
                        viewItem.Element.ViewItem.TransformModel.Position = new Vector2D(viewItem.Value.X, viewItem.Value.Y);                        
                    }
                }
                else
                {
                    if (viewItem.Element != null)
                    {
                        ReturnNodeToPoolSafe(type, viewItem.Element);
                        viewItem.Element = null;
                    }
                }
            }
        }

        // Remove element without dispose and cache in pool
        private void ReturnNodeToPoolSafe(Type type, IContentScrollElement viewItemElement)
        {
            if (!_elementsPool.ContainsKey(type))
            {
                _elementsPool[type] = new List<IContentScrollElement>();
            }
            _elementsPool[type].Add(viewItemElement);
 
            RemoveContent(viewItemElement.ViewItem, ComponentRemoveMode.None);
        }

        private Size GetSizeHintByType(Type type)
        {
            return _sizeHints[type];
        }

        private void CreateViewItemNodes()
        {            
            foreach (var data in _data)
            {
                var viewItem = new ContentViewItem(data);
                _viewItems.Add(viewItem);
            }
        }

        private void CreateOrGetView(ContentViewItem viewItem)
        {
            var type = viewItem.Value.Data.GetType();
            IContentScrollElement node;
            
            // Get node from factory and update it
            if (_elementsPool.ContainsKey(type) && _elementsPool[type].Count > 0)
            {
                // Takes the first pooled element of the type. Only when the pool is empty is a new
                // view resolved, and Resolve also initializes it.
                var elementViewItem = _elementsPool[type].First();
                _elementsPool[type].Remove(elementViewItem);
                node = elementViewItem;
            }
            else
            {
                node= _binding.Resolve(type);
            }
            // Data is applied on every attach, so a reused element shows its new item rather than
            // the previous one.
            _binding.SetData(node, viewItem.Value.Data);

            // Show element
            if(node.ViewItem.Parent == null)
            {
               AddContent(node.ViewItem); 
            }
            
            // Update/Store links
            viewItem.Element = node;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only pooled elements are disposed here. Elements still attached as content are
                // not in this loop.
                foreach (var type in _elementsPool.Keys)
                {
                    foreach (var element in _elementsPool[type])
                    {
                        element.ViewItem.Dispose();
                    }
                }
                _elementsPool.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
