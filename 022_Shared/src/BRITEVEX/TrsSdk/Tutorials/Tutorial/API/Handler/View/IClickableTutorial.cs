/*
 * Declares an array of WidgetNode that a tutorial view treats as clickable.
 */
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Tutorial.Api.Handler.View
{
	public interface IClickableTutorial
	{
		WidgetNode[] ClickableNodes { get; }
	}
}
