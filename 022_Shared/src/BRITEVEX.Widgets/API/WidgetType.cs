/*
 * No members are declared, so default(WidgetType) is an unnamed 0.
 */
namespace BRITEVEX.Widgets.API
{
	public enum WidgetType
	{
	}
}
