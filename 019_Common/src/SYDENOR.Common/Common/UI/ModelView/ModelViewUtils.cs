/*
 * Factory helpers for table widgets. The TableView and GroupTableView variants share InitTable,
 * which sets the size, an integer column width and the Polices resize mode. CreateTableNode
 * instead sets the V3 node's bounding rect, column width and Fit mode.
 */
using Evtero;
using Evtero.MVC;
using Evtero.SceneV2.Widgets;

namespace SYDENOR.Common.UI.ModelView
{
	public static class ModelViewUtils
	{
		public static TableView CreateTable(this Game game, DataViewBinding binding, Size size, int columns = 1)
		{
			var table = new TableView(game, binding);
			InitTable(table, size, columns);
			return table;
		}

		public static GroupTableView CreateGroupTable(this Game game, DataViewBinding binding, Size size, int columns = 1)
		{
			var table = new GroupTableView(game, binding);
			InitTable(table, size, columns);
			return table;
		}

		public static Evtero.Scene.V3.Widgets.TableNode CreateTableNode(Game game, IDataViewBinding binding, Size size, float columns = 1)
		{
			var table = new Evtero.Scene.V3.Widgets.TableNode(game, binding);
			table.BoundingRect = new Rectangle(size);
			table.DefaultColumnWidth = (int)(size.Width / columns);
			table.DefaultRowResizeMode = Evtero.Scene.V3.Widgets.ResizeMode.Fit;
			return table;
		}

		private static void InitTable(TableView table, Size size, int columns = 1)
		{
			table.Model.Size = size;
			// Integer division floors the width, e.g. a width of 302 with 4 columns gives 75. A
			// columns value of 0 throws DivideByZeroException.
			table.DefaultColumnWidth = ((int)size.Width) / columns;
			table.DefaultRowResizeMode = ResizeMode.Polices;
		}
	}
}
