/*
 * Provides a virtualized grid over an IDataModel, keeping row heights and column widths in two
 * Series. Only cells that intersect the viewport get item nodes, which come from an
 * IDataViewBinding and go back to it when they scroll out. Reload rebuilds the series from the
 * model and the size hints; UpdateGeometry derives the content size and clamps the offset;
 * UpdateContent compares the visible indexes with the live items. An item that reports a larger
 * size grows its row or column, which sets _seriesChanged and triggers Relayout. The table keeps
 * its own scroll state and item container in place of the base class's.
 */
using System;
using System.Collections.Generic;
using Evtero.Events;
using Evtero.Input;
using Evtero.MVC;
using IScrollBar = Evtero.SceneV2.Widgets.IScrollBar;
using Index = Evtero.MVC.Index;

namespace Evtero.Scene.V3.Widgets
{
    public class TableNode : ScrollAreaNode
    {
        /// <summary>
        /// Items are parented here; this container is added directly as a child, because the base
        /// constructor used here creates no clip or content view.
        /// </summary>
        private readonly ContainerNode _content;
        private readonly Series _rows = new Series();
        private readonly Series _columns = new Series();
        /// <summary>
        /// _current holds the live item contexts; _next is a buffer that UpdateContent fills and
        /// then swaps with _current.
        /// </summary>
        private LinkedList<ScrollItemContext> _current = new LinkedList<ScrollItemContext>();
        private LinkedList<ScrollItemContext> _next = new LinkedList<ScrollItemContext>();
        private IDataModel _model;
        private IDataViewBinding _binding;
        private ScrollBehavior _scrollBehaviour;
        private IScrollBar _verticalBar;
        private Size _viewportSize;
        private bool _viewportSizeSet;
        private Size _contentSize;
        private Vector2D _contentOffset;
        private Touch _previousTouch;
        /// <summary>
        /// Set when an item's size grows a row or column; Relayout clears it.
        /// </summary>
        private bool _seriesChanged;

        /// <summary>
        /// Reload returns early until the node is initialized, so the first real layout happens in
        /// OnInitialize.
        /// </summary>
        public TableNode(Game game, IDataViewBinding binding, int capacity = 0) : base(game, capacity)
        {
            _content = new ContainerNode(game);
            AddChild(_content);
            Binding = binding;
            ScrollBehaviour = new DragScrollBehavior();
        }

        public SizeMode SizeMode { get; set; }

        public IDataModel DataModel
        {
            get { return _model; }
            set
            {
                // Items are flushed before the model changes. Fixed sizes are cleared because they
                // refer to the old model's rows and columns.
                FlushItems();
                if (_model != null)
                    _model.DataChanged -= OnDataChanged;
                _model = value;
                _rows.ClearSetSizes();
                _columns.ClearSetSizes();
                if (_model != null)
                    _model.DataChanged += OnDataChanged;
                Reload();
            }
        }

        public IDataViewBinding Binding
        {
            get { return _binding; }
            set
            {
                // Flushing before the swap returns each item to the binding that created it.
                FlushItems();
                if (_binding != null)
                    _binding.ItemSizeChanged -= OnItemSizeChanged;
                _binding = value;
                if (_binding != null)
                    _binding.ItemSizeChanged += OnItemSizeChanged;
                Reload();
            }
        }

        /// <summary>
        /// These overrides keep state in this class's own fields, so the base class's behavior
        /// field stays null. That makes base.OnTouch skip its gesture handling, so gestures are not
        /// handled twice.
        /// </summary>
        public override ScrollBehavior ScrollBehaviour
        {
            get { return _scrollBehaviour; }
            set
            {
                if (_scrollBehaviour != null)
                    _scrollBehaviour.ChangePosition -= OnScrollPosition;
                _scrollBehaviour = value;
                if (_scrollBehaviour != null)
                {
                    _scrollBehaviour.ChangePosition += OnScrollPosition;
                    _scrollBehaviour.SetParams(ViewportSize, _contentSize);
                }
            }
        }


        public override IScrollBar VerticalBar
        {
            get { return _verticalBar; }
            set
            {
                _verticalBar = value;
                if (_verticalBar != null)
                {
                    _verticalBar.UpdateSize(ViewportSize, _contentSize);
                    _verticalBar.UpdatePosition(ContentPosition);
                }
            }
        }

        public override Size ViewportSize
        {
            get { return _viewportSizeSet ? _viewportSize : new Size(BoundingRect.Width, BoundingRect.Height); }
            set
            {
                _viewportSize = value;
                _viewportSizeSet = true;
                // Relayout, not the base geometry update, applies the new viewport.
                Relayout();
            }
        }

        public override Size ContentSize
        {
            // The content size is derived in UpdateGeometry from the series totals. The inherited
            // setter writes only base state, which this getter does not read.
            get { return _contentSize; }
        }

        public override Vector2D ContentOffset
        {
            get { return _contentOffset; }
            set
            {
                _contentOffset = value;
                // Unlike the base setter, this also runs UpdateContent so items appear and
                // disappear as the offset moves.
                _content.TransformModel.Position = ContentPosition;
                if (_verticalBar != null)
                    _verticalBar.UpdatePosition(ContentPosition);
                UpdateContent();
                RaiseScroll(_contentOffset);
            }
        }

        public IEnumerable<ScrollItemContext> CurrentVisibleItems
        {
            get { return _current; }
        }

        public int DefaultColumnWidth
        {
            get { return _columns.DefaultSize; }
            // Changing a default triggers Reload, so every row or column is fitted again.
            set { _columns.DefaultSize = value; Reload(); }
        }

        public int DefaultRowHeight
        {
            get { return _rows.DefaultSize; }
            set { _rows.DefaultSize = value; Reload(); }
        }

        public ResizeMode DefaultColumnResizeMode
        {
            get { return _columns.Mode; }
            set { _columns.Mode = value; Reload(); }
        }

        public ResizeMode DefaultRowResizeMode
        {
            get { return _rows.Mode; }
            set { _rows.Mode = value; Reload(); }
        }

        private Vector2D ContentPosition
        {
            get { return new Vector2D(-_contentOffset.X, -_contentOffset.Y); }
        }

        public override void ScrollTo(Vector2D offset)
        {
            var viewport = ViewportSize;
            float maxX = Math.Max(0, _contentSize.Width - viewport.Width);
            float maxY = Math.Max(0, _contentSize.Height - viewport.Height);
            ContentOffset = new Vector2D(Math.Min(maxX, Math.Max(0, offset.X)), Math.Min(maxY, Math.Max(0, offset.Y)));
            // The clamping matches the base ScrollTo, and the behavior is also told that scrolling
            // has finished.
            _scrollBehaviour?.OnScrollFinished();
        }

        public int ColumnWidth(int column)
        {
            return _columns.GetSize(column);
        }

        public int RowHeight(int row)
        {
            return _rows.GetSize(row);
        }

        public void SetColumnWidth(int column, int width)
        {
            // A fixed size outlives Reload and only goes away when DataModel is reassigned.
            _columns.SetFixedSize(column, width);
            Relayout();
        }

        public void SetRowHeight(int row, int height)
        {
            _rows.SetFixedSize(row, height);
            Relayout();
        }

        public int ColumnAt(int x)
        {
            // Returns -1 for negative positions and Count for positions past the last column.
            return _columns.At(x);
        }

        public int RowAt(int y)
        {
            return _rows.At(y);
        }

        public RectangleF VisualRect(int column, int row)
        {
            // With row heights 30, 40 and 50, row 2 starts at Y 70 and is 50 high.
            return new RectangleF(_columns.Offset(column), _rows.Offset(row), _columns.GetSize(column), _rows.GetSize(row));
        }

        public virtual List<VisualIndex> VisibleIndexes()
        {
            var list = new List<VisualIndex>();
            if (_model == null)
                return list;
            var viewport = ViewportSize;
            // Offsets are truncated to whole pixels. With every row 40 high, top 100 and viewport
            // height 200, RowAt gives row 2 (it ends at 120), and the loop runs through row 7
            // (offset 280 < 300) and stops at row 8 (offset 320).
            int left = (int)_contentOffset.X;
            int top = (int)_contentOffset.Y;
            // Max guards against the -1 that a negative position returns. A position past the end
            // gives Count, so no columns are added.
            int firstColumn = Math.Max(0, ColumnAt(left));
            for (int row = Math.Max(0, RowAt(top)); row < _rows.Count && _rows.Offset(row) < top + viewport.Height; row++)
            {
                for (int column = firstColumn; column < _columns.Count && _columns.Offset(column) < left + viewport.Width; column++)
                    list.Add(new VisualIndex(_model.Index(row, column), VisualRect(column, row)));
            }
            return list;
        }

        /// <summary>
        /// Hooks around each UpdateContent pass; they do nothing here.
        /// </summary>
        protected virtual void BeginUpdateContent()
        {
        }

        protected virtual void EndUpdateContent()
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Reload is deferred until initialization because it and UpdateContent return early
            // before then.
            Reload();
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            // Gesture handling is repeated here because the base class's handler uses its own
            // unset behavior field.
            base.OnTouch(e);
            if (_scrollBehaviour == null)
                return;
            var move = e as MoveEvent;
            var up = e as UpEvent;
            if (e is Evtero.Events.TouchEvent)
            {
                _previousTouch = e.Touch;
                _scrollBehaviour.Down(ContentPosition);
                if (_verticalBar != null)
                    _verticalBar.Show();
            }
            else if (_previousTouch == null)
            {
                return;
            }
            else if (move != null)
            {
                _scrollBehaviour.Move(ContentPosition, move.MoveTouch.Location.X - _previousTouch.Location.X,
                    move.MoveTouch.Location.Y - _previousTouch.Location.Y, move.MoveTouch.Time - _previousTouch.Time);
                _previousTouch = move.MoveTouch;
            }
            else if (up != null || e is CancelTouchEvent)
            {
                if (up != null)
                    _scrollBehaviour.Up(ContentPosition, up.UpTouch.Location.X - _previousTouch.Location.X,
                        up.UpTouch.Location.Y - _previousTouch.Location.Y, up.UpTouch.Time - _previousTouch.Time);
                else
                    _scrollBehaviour.Cancel();
                _previousTouch = null;
                if (_verticalBar != null)
                    _verticalBar.Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Items are flushed into the binding's cache before the binding itself is
                // disposed; the table disposes the binding it holds.
                FlushItems();
                if (_model != null)
                    _model.DataChanged -= OnDataChanged;
                if (_binding != null)
                    _binding.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnScrollPosition(Vector2D contentOffset)
        {
            ContentOffset = contentOffset;
        }

        private void OnDataChanged(Index leftTop, Index rightBottom, int role)
        {
            // Changes that arrive before initialization are ignored; Reload will read the model
            // anyway.
            if (!IsInitialized)
                return;
            // A change in row or column count requires a full Reload, because the series and
            // visible indexes are no longer valid.
            if (_model.RowsCount != _rows.Count || _model.ColumnsCount != _columns.Count)
            {
                Reload();
                return;
            }
            var node = _current.First;
            while (node != null)
            {
                var next = node.Next;
                var context = node.Value;
                var index = context.Index;
                // Live items inside the changed range get the new data. An item the binding
                // refuses (SetData returns false) is removed, so UpdateContent finds no item for
                // that index and creates a new one.
                if (index.Row >= leftTop.Row && index.Row <= rightBottom.Row && index.Column >= leftTop.Column && index.Column <= rightBottom.Column
                    && !_binding.SetData(index, context.ScrollItem, _model.Data(index), role))
                {
                    RemoveItem(context);
                    _current.Remove(node);
                }
                node = next;
            }
            UpdateContent();
        }

        private void OnItemSizeChanged(IScrollItem item, Size size)
        {
            // Finds the cell of the resized item and grows its row and column. A smaller size
            // shrinks nothing, because Grow only increases sizes.
            foreach (var context in _current)
            {
                if (context.ScrollItem == item)
                {
                    FitSeriesToItem(context.Index, size);
                    break;
                }
            }
            // Relayout runs only if some row or column really grew.
            if (_seriesChanged)
                Relayout();
        }

        private void Reload()
        {
            if (!IsInitialized)
                return;
            FlushItems();
            // With no model both counts become 0, so the fitting loops do not run.
            _rows.Count = _model != null ? _model.RowsCount : 0;
            _columns.Count = _model != null ? _model.ColumnsCount : 0;
            var viewport = ViewportSize;
            for (int row = 0; row < _rows.Count; row++)
                _rows.Fit(row, viewport.Height, ItemsHint(row, -1, false));
            for (int column = 0; column < _columns.Count; column++)
                _columns.Fit(column, viewport.Width, ItemsHint(-1, column, true));
            UpdateGeometry();
            UpdateContent();
        }

        private int ItemsHint(int row, int column, bool width)
        {
            if (_binding == null)
                return 0;
            int hint = 0;
            // The negative argument marks which axis to iterate: row -1 scans every row of a
            // column, and column -1 scans every column of a row. SizeHint is called once per cell
            // of that row or column.
            int count = row < 0 ? _rows.Count : _columns.Count;
            for (int i = 0; i < count; i++)
            {
                var index = _model.Index(row < 0 ? i : row, column < 0 ? i : column);
                var size = _binding.SizeHint(index, _model.TypeRole(index));
                hint = Math.Max(hint, width ? size.Width : size.Height);
            }
            return hint;
        }

        private void FitSeriesToItem(Index index, Size size)
        {
            // Both axes are tried so that a single item can widen its column and heighten its row
            // in the same call.
            if (_rows.Grow(index.Row, size.Height))
                _seriesChanged = true;
            if (_columns.Grow(index.Column, size.Width))
                _seriesChanged = true;
        }

        private void Relayout()
        {
            if (!IsInitialized)
                return;
            // The flag is cleared first so that growth detected during this pass triggers one more
            // Relayout. The recursion stops once a pass grows nothing.
            _seriesChanged = false;
            UpdateGeometry();
            foreach (var context in _current)
                Place(context, VisualRect(context.Index.Column, context.Index.Row), SizeMode == SizeMode.Fit);
            UpdateContent();
        }

        private void UpdateGeometry()
        {
            // Offset(Count) is the sum of all sizes, so the content size is the total column width
            // by the total row height.
            _contentSize = new Size(_columns.Offset(_columns.Count), _rows.Offset(_rows.Count));
            var viewport = ViewportSize;
            if (_scrollBehaviour != null)
                _scrollBehaviour.SetParams(viewport, _contentSize);
            if (_verticalBar != null)
                _verticalBar.UpdateSize(viewport, _contentSize);
            // Same clamping as the base geometry update, applied to this class's own offset and
            // container.
            float x = _contentSize.Width <= viewport.Width ? 0 : Math.Min(_contentOffset.X, _contentSize.Width - viewport.Width);
            float y = _contentSize.Height <= viewport.Height ? 0 : Math.Min(_contentOffset.Y, _contentSize.Height - viewport.Height);
            _contentOffset = new Vector2D(x, y);
            _content.TransformModel.Position = ContentPosition;
        }

        private void UpdateContent()
        {
            if (!IsInitialized || _model == null || _binding == null)
                return;
            BeginUpdateContent();
            var visible = VisibleIndexes();
            var scrolledOut = _current.First;
            while (scrolledOut != null)
            {
                var next = scrolledOut.Next;
                // First pass: any live item whose index is no longer visible is detached and
                // cached.
                if (!visible.Exists(v => v.Index == scrolledOut.Value.Index))
                {
                    RemoveItem(scrolledOut.Value);
                    _current.Remove(scrolledOut);
                }
                scrolledOut = next;
            }
            foreach (var visual in visible)
            {
                var node = _current.First;
                // Second pass: each visible index either reuses its live context, moving it out of
                // _current, or creates a new one through the binding.
                while (node != null && node.Value.Index != visual.Index)
                    node = node.Next;
                ScrollItemContext context;
                if (node != null)
                {
                    context = node.Value;
                    _current.Remove(node);
                    Place(context, visual.VisualRect, false);
                }
                else
                {
                    context = _binding.CreateItemContext(visual.Index, _model.Data(visual.Index));
                    // A context with no ScrollItem is still kept, so later passes find it instead
                    // of creating it again.
                    if (context.ScrollItem != null)
                    {
                        context.SetOrder(_model.OrderRole(visual.Index));
                        Place(context, visual.VisualRect, SizeMode == SizeMode.Fit);
                        foreach (var view in context.ScrollItem.Views)
                        {
                            var viewNode = view as AbstractNode;
                            if (viewNode != null)
                                _content.AddChild(viewNode);
                        }
                        // In Scroll or Grow mode a new item's own size can enlarge its row or
                        // column.
                        if (SizeMode == SizeMode.Scroll || SizeMode == SizeMode.Grow)
                            FitSeriesToItem(visual.Index, context.ScrollItem.ItemSize);
                    }
                }
                _next.AddLast(context);
            }
            // After both passes every remaining node has left _current, so the emptied list
            // becomes the next buffer and _next becomes the live list.
            var shown = _next;
            _next = _current;
            _current = shown;
            EndUpdateContent();
            // Growth caused by new items leads to a Relayout, which places everything again and
            // calls UpdateContent once more.
            if (_seriesChanged)
                Relayout();
        }

        private static void Place(ScrollItemContext context, RectangleF rect, bool resize)
        {
            if (context.ScrollItem == null)
                return;
            foreach (var view in context.ScrollItem.Views)
            {
                var node = view as AbstractNode;
                if (node == null)
                    continue;
                // Views are placed at the cell origin in content coordinates and are resized to
                // the cell only when asked.
                node.TransformModel.Position = new Vector2D(rect.X, rect.Y);
                if (resize)
                    node.BoundingRect = new Rectangle(0, 0, (int)rect.Width, (int)rect.Height);
            }
        }

        private void FlushItems()
        {
            foreach (var context in _current)
                RemoveItem(context);
            _current.Clear();
        }

        private void RemoveItem(ScrollItemContext context)
        {
            if (context.ScrollItem != null)
            {
                foreach (var view in context.ScrollItem.Views)
                {
                    var node = view as AbstractNode;
                    if (node != null)
                        _content.RemoveChild(node, ComponentRemoveMode.Deinitialize);
                }
            }
            if (_binding != null)
                _binding.CacheItemContext(context);
        }

        /// <summary>
        /// Holds one axis of the grid: a size per row or column, fixed overrides by index, a
        /// default size and a resize mode.
        /// </summary>
        private sealed class Series
        {
            private readonly List<int> _sizes = new List<int>();
            /// <summary>
            /// Fixed sizes may be stored for indexes beyond Count; Fit applies them once those
            /// indexes are in range.
            /// </summary>
            private readonly Dictionary<int, int> _fixedSizes = new Dictionary<int, int>();

            /// <summary>
            /// Used for new entries when Count grows, for out-of-range GetSize calls, and by Fit.
            /// </summary>
            public int DefaultSize;
            public ResizeMode Mode;

            public int Count
            {
                get { return _sizes.Count; }
                set
                {
                    // Shrinking drops entries from the end; growing appends DefaultSize.
                    while (_sizes.Count > value)
                        _sizes.RemoveAt(_sizes.Count - 1);
                    while (_sizes.Count < value)
                        _sizes.Add(DefaultSize);
                }
            }

            public int GetSize(int i)
            {
                return i >= 0 && i < _sizes.Count ? _sizes[i] : DefaultSize;
            }

            public int Offset(int i)
            {
                int offset = 0;
                // Sums the preceding sizes, walking the list on every call. With sizes 30, 40 and
                // 50, Offset(2) is 70 and Offset(3) or more is 120.
                for (int k = 0; k < i && k < _sizes.Count; k++)
                    offset += _sizes[k];
                return offset;
            }

            /// <summary>
            /// With sizes 30, 40 and 50: At(29) is 0, At(30) is 1, At(120) is 3 (that is, Count),
            /// and negative positions give -1.
            /// </summary>
            public int At(int position)
            {
                if (position < 0)
                    return -1;
                int end = 0;
                for (int i = 0; i < _sizes.Count; i++)
                {
                    end += _sizes[i];
                    if (position < end)
                        return i;
                }
                return _sizes.Count;
            }

            public void SetFixedSize(int i, int size)
            {
                _fixedSizes[i] = size;
                // The fixed size is recorded even when the index is out of range; in range, it
                // also takes effect at once.
                if (i >= 0 && i < _sizes.Count)
                    _sizes[i] = size;
            }

            public void ClearSetSizes()
            {
                _fixedSizes.Clear();
            }

            public void Fit(int i, int viewport, int hint)
            {
                int size;
                // Precedence: a fixed size wins, then Fit uses the default, Fill uses the viewport
                // extent, and UpResize uses the larger of the default and the hint. Any other mode
                // uses the hint, or the default when the hint is 0. With default 40, UpResize
                // gives 40 for hint 25 and 60 for hint 60.
                if (_fixedSizes.TryGetValue(i, out size))
                    _sizes[i] = size;
                else if (Mode == ResizeMode.Fit)
                    _sizes[i] = DefaultSize;
                else if (Mode == ResizeMode.Fill)
                    _sizes[i] = viewport;
                else if (Mode == ResizeMode.UpResize)
                    _sizes[i] = Math.Max(DefaultSize, hint);
                else
                    _sizes[i] = hint > 0 ? hint : DefaultSize;
            }

            public bool Grow(int i, int size)
            {
                // Only enlarges a size, and never for fixed entries or in Fit and Fill modes; the
                // return value tells the caller a relayout is needed.
                if (i < 0 || i >= _sizes.Count || _fixedSizes.ContainsKey(i) || Mode == ResizeMode.Fit || Mode == ResizeMode.Fill
                    || size <= _sizes[i])
                    return false;
                _sizes[i] = size;
                return true;
            }
        }
    }
}
