namespace BRITEVEX.Widgets.API
{
	/// <summary>The flow (place) a GetWidgetRequest asks widgets for; no file names one yet.</summary>
	public enum WidgetFlow
	{
	}
}
