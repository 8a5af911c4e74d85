/*
 * Empty interface, so implementing it adds no members to satisfy.
 */
namespace BRITEVEX.Widgets.API
{
	public interface IWidgetRegistrator
	{
	}
}
