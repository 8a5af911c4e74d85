/*
 * Read-only fields, set once in the constructor, carry the view context, the canvas container
 * node, a lobby flag and a parent tag together as one set of command parameters.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.InGameNotifications.API.EventBus.Params
{
	public class CreateInGameNotificationsCommandParams
	{
		public readonly IViewContext ViewContext;
		public readonly ContainerNode Canvas;
		public readonly bool IsLobby;
		public readonly string ParentTag;

		public CreateInGameNotificationsCommandParams(IViewContext viewContext, ContainerNode canvas, bool isLobby, string parentTag)
		{
			ViewContext = viewContext;
			Canvas = canvas;
			IsLobby = isLobby;
			ParentTag = parentTag;
		}
	}
}
