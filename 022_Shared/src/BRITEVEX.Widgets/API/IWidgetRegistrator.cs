namespace BRITEVEX.Widgets.API
{
	/// <summary>The place a GetWidgetRequest's widgets are registered into; no file calls a member of it yet.</summary>
	public interface IWidgetRegistrator
	{
	}
}
