/*
 * An IEvent with no data; its type alone is the message.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.FriendScoreboard
{
	public class HideFriendsMenuEvent : IEvent
	{

	}
}
