/*
 * Grid view over an AbstractModel that keeps row heights and column widths in two SeriesInfo
 * objects; cell rectangles come from their offsets and sizes. The series are sized from the model
 * on Initialize and whenever the model or binding changes. Rows and columns in Content resize mode
 * take their size from the binding's size hints. The model's insert and remove events shift the
 * series. Size changes call Update, which recomputes the content size and refreshes the content
 * once the view is initialized. Touch points are mapped through the content offset to a model
 * index.
 */
using System;
using System.Collections.Generic;

using Evtero.MVC;
using Index = Evtero.MVC.Index;

namespace Evtero.SceneV2.Widgets
{
    public class TableView : AbstractItemView
    {
        /// <summary>
        /// Set by SetContentSize during a content update pass, so that EndUpdateContent can
        /// relayout once.
        /// </summary>
        private bool isContentChanged;
        SeriesInfo    rowsInfo = new SeriesInfo();
        SeriesInfo    columnsInfo = new SeriesInfo();

        public TableView(Game game, IDataViewBinding factory) : base(game, factory)
        {

        }

        public override AbstractModel DataModel
        {
            get
            {
                return base.DataModel;
            }
            set
            {
                // Reads the base model field before and after the base setter, so handlers move
                // from the old model to the new one.
                if (model != null)
                {
                    model.ColumnsInserted -= OnColumnsInserted;
                    model.ColumnsRemoved  -= OnColumnsRemoved;
                    model.RowsInserted    -= OnRowsInserted;
                    model.RowsRemoved     -= OnRowsRemoved;
                }
                base.DataModel = value;
                if (model != null)
                {
                    model.ColumnsInserted += OnColumnsInserted;
                    model.ColumnsRemoved  += OnColumnsRemoved;
                    model.RowsInserted    += OnRowsInserted;
                    model.RowsRemoved     += OnRowsRemoved;
                }
            }
        }

        public override void Initialize()
        {
            // A second Initialize does not recompute the series.
            if (!IsInitialized)
            {
                UpdateSeries(DataModel, Binding);
                base.Initialize();
            }
        }

        /// <summary>
        /// Takes the column first, while the model's Index takes the row first.
        /// </summary>
        public RectangleF VisualRect(int column, int row)
        {
            return new RectangleF(columnsInfo.Offset(column), rowsInfo.Offset(row),
                columnsInfo.GetSize(column), rowsInfo.GetSize(row));
        }

        public override RectangleF VisualRect(MVC.Index index)
        {
            return VisualRect(index.Column, index.Row);
        }

        public override List<VisualIndex> VisibleIndexes()
        {
            List<VisualIndex> list = new List<VisualIndex>(50);

            // Offsets are truncated to whole pixels.
            int xOffset = (int)ContentOffset.X;
            int yOffset = (int)ContentOffset.Y;
            int visWidth  = Model.size.Width;
            int visHeight = Model.size.Height;

            // Clamps a negative lookup result to the first row or column.
            int column =  Math.Max(0, ColumnAt(xOffset));
            int row    =  Math.Max(0, RowAt(yOffset));

            int outerRow = row;
            RectangleF coords = VisualRect(column, row);
            // Starts at the first visible row's top, which can be above yOffset. It stops when the
            // next row begins at or below the bottom edge or the rows run out. Example: rows 40
            // high, yOffset 90 and height 100 give rows at 80, 120 and 160, then stop at 200.
            for (float y = coords.Y; y < yOffset + visHeight && outerRow < DataModel.RowsCount; outerRow++)
            {
                int innerCol = column;
                int height = RowHeight(outerRow);
                // Each row restarts from the first visible column's X.
                for (float x = coords.X; x < xOffset + visWidth && innerCol < DataModel.ColumnsCount; innerCol++)
                {
                    int width = ColumnWidth(innerCol);
                    Index index = DataModel.Index(outerRow, innerCol);
                    var visIndex = new VisualIndex(index, new RectangleF(x, y, width, height));
                    list.Add(visIndex);
                    x += width;
                }
                y += height;
            }
            return list;
        }

        public override Size ContentSize
        {
            get 
            { 
                return base.ContentSize;
            }
            // Writes are ignored; the content size changes only through UpdateGeometry.
            set 
            {
                // do nothing
            }
        }

        public int DefaultColumnWidth
        {
            get { return columnsInfo.DefaultSize;  }
            set
            {
                columnsInfo.DefaultSize = value;
            }
        }

        public int DefaultRowHeight
        {
            get { return rowsInfo.DefaultSize; }
            set
            {
                rowsInfo.DefaultSize = value;
            }
        }

        public ResizeMode DefaultColumnResizeMode
        {
            get { return columnsInfo.DefaultResizeMode; }
            set
            {
                columnsInfo.DefaultResizeMode = value;
            }
        }

        public ResizeMode DefaultRowResizeMode
        {
            get { return rowsInfo.DefaultResizeMode; }
            set
            {
                rowsInfo.DefaultResizeMode = value;
            }
        }

        public int ColumnWidth(int column)
        {
            return columnsInfo.GetSize(column);
        }

        public int RowHeight(int row)
        {
            return rowsInfo.GetSize(row);
        }

        /// <summary>
        /// Unlike the resize-mode setters, this relayouts even if the width is unchanged.
        /// </summary>
        public void SetColumnWidth(int column, int width)
        {
            columnsInfo.SetSize(column, width);
            Update();
        }

        public void SetRowHeight(int row, int height)
        {
            rowsInfo.SetSize(row, height);
            Update();
        }

        public ResizeMode ColumnResizeMode(int column)
        {
            return columnsInfo.GetResizeMode(column);
        }

        public ResizeMode RowResizeMode(int row)
        {
            return rowsInfo.GetResizeMode(row);
        }

        public void SetColumnResizeMode(int column, ResizeMode mode)
        {
            // Skips the relayout when the mode is unchanged. A new mode does not resize anything
            // until UpdateSeries runs.
            if (mode != columnsInfo.GetResizeMode(column))
            {
                columnsInfo.SetResizeMode(column, mode);
                Update();
            }
        }

        public void SetRowResizeMode(int row, ResizeMode mode)
        {
            if (mode != rowsInfo.GetResizeMode(row))
            {
                rowsInfo.SetResizeMode(row, mode);
                Update();
            }
        }

        /// <summary>
        /// Resets both counts to the model. For every cell in a Content-mode row or column, it asks
        /// the binding for a size hint, and an empty hint falls back to the default sizes. It keeps
        /// the largest height per row and width per column. Only positive maxima are applied.
        /// Example: hints 80, 120 and empty (default 100) give that column a width of 120.
        /// </summary>
        private void UpdateSeries(MVC.AbstractModel model, MVC.IDataViewBinding binding)
        { 
            // With no model the series are left untouched.
            if (model == null) return;
            rowsInfo.Count    = model.RowsCount;
            columnsInfo.Count = model.ColumnsCount;

            if (binding != null)
            {
                int[] maxRowHeight =    new int[rowsInfo.Count];
                int[] maxColumnWidth =  new int[columnsInfo.Count];
                for (int r = 0; r < rowsInfo.Count; r++)
                {
                    bool bRowContentSize = false;
                    if (rowsInfo.GetResizeMode(r) == ResizeMode.Content)
                    {
                        bRowContentSize = true;
                    }
                    for (int c = 0; c < columnsInfo.Count; c++)
                    {
                        bool bColumnContentSize = false;
                        if (columnsInfo.GetResizeMode(c) == ResizeMode.Content)
                        {
                            bColumnContentSize = true;
                        }
                        if (bColumnContentSize || bRowContentSize)
                        {
                            Index index = model.Index(r, c);
                            Size size = new Size(DefaultColumnWidth, DefaultRowHeight);
                            Type type = model.TypeRole(index);
                            Size hintSize = binding.SizeHint(index, type);
                            if (!hintSize.Equals(Size.Empty))
                            {
                                size = hintSize;
                            }
                            if (bRowContentSize && size.Height > maxRowHeight[r])
                            {
                                maxRowHeight[r] = size.Height;
                            }
                            if (bColumnContentSize && size.Width > maxColumnWidth[c])
                            {
                                maxColumnWidth[c] = size.Width;
                            }
                        }
                    }
                }
                for (int i = 0; i < maxRowHeight.Length; i++)
                {
                    if (maxRowHeight[i] > 0)
                    {
                        rowsInfo.SetSize(i, maxRowHeight[i]);
                    }
                }
                for (int i = 0; i < maxColumnWidth.Length; i++)
                {
                    if (maxColumnWidth[i] > 0)
                    {
                        columnsInfo.SetSize(i, maxColumnWidth[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a pixel offset in content coordinates to a column index through the series.
        /// </summary>
        public int ColumnAt(int x)
        {
            return columnsInfo.Element(x);
        }

        public int RowAt(int y)
        {
            return rowsInfo.Element(y);
        }

        protected override void OnBindingChanged()
        {
            // Before initialization this is skipped, because Initialize computes the series the
            // first time.
            if (IsInitialized)
            {
                UpdateSeries(DataModel, Binding);
            }
            base.OnBindingChanged();
        }

        protected override void OnModelChanged()
        {
            if (IsInitialized)
            {
                UpdateSeries(DataModel, Binding);
            }
            base.OnModelChanged();
        }

        protected void OnRowsInserted(int startRow, int count)
        {
            // Shifts the series first, then ensures the other axis has an entry. OnModelChanged
            // then recomputes every series once the view is initialized.
            rowsInfo.Insert(startRow, count);
            UpdateAfterRowInsert();
            OnModelChanged();
        }

        protected void OnColumnsInserted(int startColumn, int count)
        {
            columnsInfo.Insert(startColumn, count);
            UpdateAfterColumnInsert();
            OnModelChanged();
        }

        protected void OnRowsRemoved(int startRow, int count)
        {
            rowsInfo.Remove(startRow, count);
            UpdateAfterRowRemove();
            OnModelChanged();
        }

        protected void OnColumnsRemoved(int startColumn, int count)
        {
            columnsInfo.Remove(startColumn, count);
            UpdateAfterColumnRemove();
            OnModelChanged();
        }

        protected void UpdateAfterRowInsert()
        {
            // If the model still reports no columns, one column entry is inserted into the column
            // series.
            if (model.ColumnsCount == 0)
            {
                columnsInfo.Insert(0, 1);
            }
        }

        protected void UpdateAfterColumnInsert()
        {
            if (model.RowsCount == 0)
            {
                rowsInfo.Insert(0, 1);
            }
        }

        protected void UpdateAfterRowRemove()
        {
            // Once the last row is gone, the column series is cleared as well.
            if (model.RowsCount == 0)
            {
                columnsInfo.Clear();
            }
        }

        protected void UpdateAfterColumnRemove()
        {
            if (model.ColumnsCount == 0)
            {
                rowsInfo.Clear();
            }
        }

        protected void Update()
        {
            // Does nothing before initialization.
            if (IsInitialized)
            {
                UpdateGeometry();
                UpdateContent(true);
            }
        }

        protected override void UpdateGeometry()
        {
            // The content size is the total length of each series, and it is updated only when it
            // changed.
            int width = columnsInfo.Length();
            int height = rowsInfo.Length();
            if (ContentSize.Width != width || ContentSize.Height != height)
            {
                base.ContentSize = new Size(width, height);
                // An axis whose content is smaller than the viewport scrolls back to 0. The
                // position is written only if at least one axis was reset. Example: a width of 200
                // in a 300-wide view sets x to 0 and keeps y.
                float x = width < Model.size.Width ? 0 : contentView.Model.Position.X;
                float y = height < Model.size.Height ? 0 : contentView.Model.Position.Y;
                if (x == 0 || y == 0)
                {
                    contentView.Model.Position = new Vector2D(x, y);
                }
            }
        }
        /// <summary>
        /// Receives a measured size for a cell. Only a Content-mode column or row whose size
        /// differs is updated, and each such change sets the flag.
        /// </summary>
        protected override void SetContentSize(Size size, MVC.Index index)
        {
            int column = index.Column;
            int row    = index.Row;
            if (columnsInfo.GetResizeMode(column) == ResizeMode.Content &&
                columnsInfo.GetSize(column) != size.Width)
            {
                isContentChanged = true;
                columnsInfo.SetSize(column, size.Width);
            }
            if (rowsInfo.GetResizeMode(row) == ResizeMode.Content &&
               rowsInfo.GetSize(row) != size.Height)
            {
                isContentChanged = true;
                rowsInfo.SetSize(row, size.Height);
            }
        }

        protected override void BeginUpdateContent()
        {
            // Clears the flag at the start of a pass, so the relayout runs once per pass rather
            // than once per cell.
            isContentChanged = false;
        }

        protected override void EndUpdateContent()
        {
            if (isContentChanged)
            {
                Update();
            }
        }
        protected override void OnPointTouch(Point point)
        {
            // View coordinates plus the content offset give content coordinates, which are mapped
            // to a column and a row. Index takes the row first.
            int x = ColumnAt(point.X + (int)ContentOffset.X);
            int y = RowAt(point.Y + (int)ContentOffset.Y);
            Index index = DataModel != null ? DataModel.Index(y, x) : null;
            if (index != null)
            {
                DoIndexTouch(index);
            }
        }

        protected override void OnPointTouchUp(Point point)
        {
            // Same mapping as OnPointTouch, used for touch release.
            int x = ColumnAt(point.X + (int)ContentOffset.X);
            int y = RowAt(point.Y + (int)ContentOffset.Y);
            Index index = DataModel != null ? DataModel.Index(y, x) : null;
            if (index != null)
            {
                DoIndexTouchUp(index);
            }
        }
    }
}
