namespace BRITEVEX.Widgets.API
{
	/// <summary>What a tap on a widget does (WidgetModelBase.ClickActionType); no file names one yet.</summary>
	public enum WidgetClickActionType
	{
	}
}
