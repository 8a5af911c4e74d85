/*
 * Declares no members, so its default value is an unnamed zero.
 */
namespace BRITEVEX.Widgets.API
{
	public enum WidgetClickActionType
	{
	}
}
