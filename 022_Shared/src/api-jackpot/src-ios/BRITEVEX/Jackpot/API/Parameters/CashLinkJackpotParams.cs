/*
 * Carries the scene containers for a button and a panel, together with the id of the game they
 * belong to.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Jackpot.API.Parameters
{
	public class CashLinkJackpotParams
	{
		public readonly ContainerNode ButtonHolder;
		public readonly ContainerNode PanelHolder;
		public readonly int GameId;

		public CashLinkJackpotParams(ContainerNode button, ContainerNode panel,int gameId)
		{
			GameId = gameId;
			ButtonHolder = button;
			PanelHolder = panel;
		}
	}
}
