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

		private static void InitTable(TableView table, Size size, int columns = 1)
		{
			table.Model.Size = size;
			table.DefaultColumnWidth = ((int)size.Width) / columns;
			table.DefaultRowResizeMode = ResizeMode.Polices;
		}
	}
}
