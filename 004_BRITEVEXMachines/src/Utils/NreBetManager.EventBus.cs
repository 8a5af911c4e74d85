/*
 * Passes the session, user info and event bus straight to BetManager's constructor, which stores
 * them for request answering.
 */
using EventBus;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;

namespace BRITEVEX.Machines
{
	public partial class NreBetManager
	{
		protected NreBetManager(IGameSession gameSession, IUserInfoProvider userInfoProvider, IEventBusService eventBusService)
			: base(gameSession, userInfoProvider, eventBusService)
		{
		}
	}
}
