namespace BRITEVEX.Widgets.API
{
	/// <summary>The kinds of lobby widgets a GetWidgetRequest asks for and a WidgetModelBase is; no file names one yet.</summary>
	public enum WidgetType
	{
	}
}
