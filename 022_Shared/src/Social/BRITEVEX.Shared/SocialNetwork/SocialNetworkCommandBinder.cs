/*
 * Routes the SocialNetwork topic's AcquireAndUpdateFriendsPermission command to
 * AcquireFriendsPermissionAndUpdateCommand, which the permission popup controller calls by that
 * topic and name.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.SocialNetwork
{
	public class SocialNetworkCommandBinder : GenericCommandBinder
	{
		public SocialNetworkCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "SocialNetwork")
		{
			Bind("AcquireAndUpdateFriendsPermission").To<AcquireFriendsPermissionAndUpdateCommand>().Build();
		}
	}
}
