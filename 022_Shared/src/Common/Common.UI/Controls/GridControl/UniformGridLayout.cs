using System;
using Evtero;
using Evtero.Components;
using Evtero.Graphics;
using Evtero.Renderers;
using Evtero.Scene.V3;
using XLog;

namespace SYDENOR.Common.UI.Controls.GridControl
{
    /// <summary>
    /// Layout for creating grid of <see cref="ControlNode"/> with same size.
    /// <typeparam name="TView">View type.</typeparam>
    /// <typeparam name="TData">Data type.</typeparam>
    /// </summary>
    public sealed class UniformGridLayout<TView, TData> : ControlNode
        where TView : ControlNode, IGridDataItem<TData>
    {
        #region Variables and Properties

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UniformGridLayout<TView, TData>));
        
        /// <summary>
        /// Size of grid item.
        /// </summary>
        private Size _itemSize = Size.Empty;
        
        /// <summary>
        /// Factory function for creating grid items.
        /// </summary>
        private readonly Func<TView> _viewFactoryFunc;

        /// <summary>
        /// Allows for creating grid views with null data.
        /// </summary>
        private readonly bool _initViewIfNoData;
        
        /// <summary>
        /// All grid items.
        /// </summary>
        private TView[,] _sceneObjects;

        /// <summary>
        /// Set data for this grid in <see cref="RefreshGrid"/>.
        /// </summary>
        public TData[] Data;
        
        /// <summary>
        /// Amount of rows in grid.
        /// </summary>
        public int Rows;
        
        /// <summary>
        /// Amount of columns in grid.
        /// </summary>
        public int Columns;

        /// <summary>
        /// Grid configuration - margin and padding.
        /// </summary>
        public UniformGridConfiguration Configuration;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="game">Game instance.</param>
        /// <param name="viewFactoryFunc">Factory function for creating grid items.</param>
        public UniformGridLayout(Game game, Func<TView> viewFactoryFunc, bool initViewIfNoData = false) : base(game)
        {
            _viewFactoryFunc = viewFactoryFunc;
            _initViewIfNoData = initViewIfNoData;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recreates all grid.
        /// Needs for initial grid and after changes grid data.
        /// </summary>
        public void RefreshGrid()
        {
            Log.Info(nameof(RefreshGrid));
            
            // Remove all child items.
            RemoveAllChildren(ComponentRemoveMode.Dispose);
            
            // Create grid items and add to scene.
            InitGrid();
        }

        /// <summary>
        /// Access to grid item.
        /// </summary>
        /// <param name="i">Grid row index.</param>
        /// <param name="j">Grid column index.</param>
        /// <returns>Grid item.</returns>
        public TView this[int i, int j] => _sceneObjects[i, j];

        /// <summary>
        /// Create grid items and add to scene.
        /// </summary>
        private void InitGrid()
        {
            Log.Info(nameof(InitGrid));
            
            _sceneObjects = new TView[Rows, Columns];

            for (var i = 0; i < Rows; i++)
            {
                for (var j = 0; j < Columns; j++)
                {
                    var index = i * Columns + j;

                    if (index < Data.Length || _initViewIfNoData)
                    {
                        var view = _viewFactoryFunc();
                        if (_itemSize.Equals(Size.Empty))
                        {
                            _itemSize = view.BoundingRect.Size();
                        }

                        if (index < Data.Length)
                        {
                            Log.Info($"Call view factory for item - {index}");
                            view.SetData(Data[index], i, j);
                        }

                        SetView(view, i, j);
                    }
                }
            }

            var totalSize = CalculateTotalSize();
            BoundingRect = new Rectangle(BoundingRect.X, BoundingRect.Y, totalSize.Width, totalSize.Height);

            CheckAlignment();
        }

        /// <summary>
        /// Checks the alignment of grid items.
        /// Missing grid items are unavailable, because data length less then rows and columns.
        /// </summary>
        private void CheckAlignment()
        {
            if (Configuration.HorizontalAlign == HAlignment.Center)
            {
                // Unavailable items count.
                var missingUnits = Rows * Columns - Data.Length;

                if (missingUnits == 0)
                {
                    return;
                }
                
                // To provide item alignment center need to offset item by half missing space.
                var offset = missingUnits * (_itemSize.Width + Configuration.HorizontalPadding) / 2;
                
                // To avoid offset of empty grid item we need to offset only last row.
                var lastRow = Rows - 1;
                
                for (var i = 0; i < Columns; i++)
                {
                    // Get item index.
                    var index = lastRow * Columns + i;

                    // If grid item has data then offset it.
                    if (index < Data.Length)
                    {
                        var view = _sceneObjects[lastRow, i];
                        view.TransformModel.Position = new Vector2D(view.TransformModel.Position.X + offset, 
                            view.TransformModel.Position.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Adds grid item to scrollable area.
        /// </summary>
        /// <param name="view">View for grid item.</param>
        /// <param name="row">Grid row index.</param>
        /// <param name="column">Grid column index.</param>
        private void SetView(TView view, int row, int column)
        {
            _sceneObjects[row, column] = view;

            if (null == view)
                return;

            AddChild(view);
            
            view.TransformModel.Position = TopLeftPosition(row, column); 
        }

        /// <summary>
        /// Calculates total size with paddings and margins.
        /// </summary>
        /// <returns>Grid size.</returns>
        private Size CalculateTotalSize()
        {
            var margin = Configuration.Margin;
            
            // Calculate grid width.
            var width = _itemSize.Width * Columns + 
                        Configuration.HorizontalPadding * (Columns - 1) + 
                        margin.LeftMargin + margin.RightMargin;

            // Calculate grid height.
            var height = _itemSize.Height * Rows +
                         Configuration.VerticalPadding * (Rows - 1) +
                         margin.TopMargin + margin.BottomMargin;
            
            // Create size.
            var result = new Size(width, height);

            return result;
        }

        /// <summary>
        /// Calculates top left position of grid item.
        /// </summary>
        /// <param name="i">Grid row index.</param>
        /// <param name="j">Grid column index.</param>
        /// <returns>Top left point of grid item.</returns>
        private Vector2D TopLeftPosition(int i, int j)
        {
            var margin = Configuration.Margin;
            
            // Calculate x coordinate.
            // LeftMargin + item index in row * item width + paddings between items in row (paddings * item index).
            var x = _itemSize.Width * j + 
                    Configuration.HorizontalPadding * j + 
                    margin.LeftMargin;
            
            // Calculate y coordinate.
            // TopMargin + item index in column * item height + paddings between rows (paddings * row index).
            var y = _itemSize.Height * i + 
                    Configuration.VerticalPadding * i + 
                    margin.TopMargin;

            return new Vector2D(x, y);
        }

        #endregion
    }
}
