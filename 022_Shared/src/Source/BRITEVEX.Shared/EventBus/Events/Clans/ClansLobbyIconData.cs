/*
 * Wraps one ControllerBase in a get-only property set once by the constructor.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared.EventBus.Events.Clans
{
	public class ClansLobbyIconData
	{
		public ControllerBase Controller                { get; }

		public ClansLobbyIconData( ControllerBase controller )
		{
			Controller = controller;
		}
	}
}
