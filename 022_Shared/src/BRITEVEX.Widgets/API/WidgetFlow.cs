/*
 * Declares no members, so any value of it is an unnamed integer.
 */
namespace BRITEVEX.Widgets.API
{
	public enum WidgetFlow
	{
	}
}
