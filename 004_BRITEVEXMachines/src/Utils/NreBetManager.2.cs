using EventBus;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;

namespace BRITEVEX.Machines
{
	/// <summary>The NRE bet manager of the newer generation (see BetManager.2.cs): NreUpdatebleBetManager's base.</summary>
	public partial class NreBetManager
	{
		// protected: the built GameSession is no IGameSession, so only the newer subclass, which overrides what reads it, takes this form
		protected NreBetManager(IGameSession gameSession, IUserInfoProvider userInfoProvider, IEventBusService eventBusService)
			: base(gameSession, userInfoProvider, eventBusService)
		{
		}
	}
}
