/*
 * Creates table nodes bound to a data-view binding. Each table is sized to the given area, its
 * columns share the width equally, and rows use UpResize.
 */
using Evtero;
using Evtero.MVC;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;

namespace BRITEVEX.CommonViews.Scroll.Factory
{
    public class DefaultTableNodeFactory : ITableNodeFactory
    {
        private readonly Game _game;

        public DefaultTableNodeFactory(Game game)
        {
            _game = game;
        }

        public TableNode Create(IDataViewBinding binding, Size size, float columns = 1)
        {
            var result = new TableNode(_game, binding);
            InitTable(result, size, columns);
            return result;
        }

        private static void InitTable(TableNode table, Size size, float columns = 1)
        {
            table.BoundingRect = new Rectangle(size);
            // The width is divided by the column count and truncated to an int: a width of 500
            // with 3 columns gives 166.
            table.DefaultColumnWidth = (int)(size.Width / columns);
            table.DefaultRowResizeMode = ResizeMode.UpResize;
        }
    }
}
