/*
 * A table node that lays out an entry for every cell of its data model and, after each content
 * update, shows only the views of cells that overlap the viewport. VisibleIndexes builds a
 * row-major list of all cells and clears a parallel list of flags. UpdateVisibility, run from
 * EndUpdateContent, walks the rows and columns under the viewport to set those flags, then applies
 * them to the current visible items. CreateTableNode sets the bounds, default column width and row
 * resizing.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.MVC;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;

namespace BRITEVEX.CommonViews.Scroll.Factory
{
    public class TableNodeStatic : TableNode
    {
        private readonly bool _updateVisibility;

        private List<VisualIndex> _visualIndixes;
        private List<bool> _visibleIndixes;

        public TableNodeStatic(Game game, IDataViewBinding binding = null, int capacity = 0,
                               bool updateVisibility = true)
            : base(game, binding, capacity)
        {
            _updateVisibility = updateVisibility;
        }

        /// <summary>
        /// Returns every cell, not only those in view; both lists are reallocated only when the
        /// cell count changes and are otherwise overwritten in place.
        /// </summary>
        public override List<VisualIndex> VisibleIndexes()
        {
            var columns = DataModel.ColumnsCount;
            var rows = DataModel.RowsCount;

            var size = columns * rows;

            if (_visualIndixes == null || _visualIndixes.Count != size)
            {
                _visualIndixes = new List<VisualIndex>(size);
                _visibleIndixes = new List<bool>(size);

                for (var i = 0; i < size; ++i)
                {
                    _visualIndixes.Add(new VisualIndex());
                    _visibleIndixes.Add(false);
                }
            }

            var j = 0;

            for (var row = 0; row < rows; ++row)
            {
                for (var column = 0; column < columns; ++column)
                {
                    var visualRect = VisualRect(column, row);
                    var index = DataModel.Index(row, column);

                    // Position j equals row * columns + column, the same row-major index
                    // UpdateVisibility uses for its flags.
                    _visualIndixes[j] = new VisualIndex(index, visualRect);
                    _visibleIndixes[j] = false;

                    ++j;
                }
            }

            return _visualIndixes;
        }

        protected override void EndUpdateContent()
        {
            base.EndUpdateContent();
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // With updateVisibility false, views keep whatever visibility they already have.
            if (!_updateVisibility)
            {
                return;
            }
            
            var columns = DataModel.ColumnsCount;
            var rows = DataModel.RowsCount;

            var x = (int) ContentOffset.X;
            var y = (int) ContentOffset.Y;
            var w = ViewportSize.Width;
            var h = ViewportSize.Height;

            var column = MathHelper.Clamp(ColumnAt(x), 0, columns - 1);
            var startRow = MathHelper.Clamp(RowAt(y), 0, rows - 1);
            var row = startRow;

            var visualRect = VisualRect(column, startRow);

            // Adds up row heights and column widths from the first cell under the offset until the
            // viewport edge is passed. Example: columns are 100 wide, x is 150 and the width is
            // 300. If the scan starts at the column whose left edge is 100, it marks the columns
            // starting at 100, 200, 300 and 400, since each starts before 450.
            for (var ry = visualRect.Y; ry < y + h && row < rows; ++row)
            {
                var column2 = column;
                var height = RowHeight(row);

                for (var rx = visualRect.X; rx < x + w && column2 < columns; ++column2)
                {
                    var width = ColumnWidth(column2);

                    var i = row * columns + column2;
                    // Flags are cleared only in VisibleIndexes; this pass only sets them.
                    _visibleIndixes[i] = true;
                    
                    rx += width;
                }

                ry += height;
            }

            foreach (var container in CurrentVisibleItems)
            {
                var scrollItem = container;
                // Each item's row and column must lie inside the model, so the index falls within
                // the flag list.
                var index = scrollItem.Index.Row * columns + scrollItem.Index.Column;
                var visible = _visibleIndixes[index];
                var views = scrollItem.ScrollItem.Views;

                for (var i = 0; i < views.Count; ++i)
                {
                    views[i].Visible = visible;
                }
            }
        }

        public static TableNode CreateTableNode(Game game, IDataViewBinding binding, Size size,
                                                float columns = 1, bool updateVisibility = true)
        {
            var table = new TableNodeStatic(game, binding, 0, updateVisibility);
            InitTable(table, size, columns);
            return table;
        }

        private static void InitTable(TableNode table, Size size, float columns = 1)
        {
            table.BoundingRect = new Rectangle(size);
            // The width is truncated: a table 500 wide with 3 columns gets columns 166 wide.
            table.DefaultColumnWidth = (int) (size.Width / columns);
            table.DefaultRowResizeMode = ResizeMode.Fit;
        }
    }
}
