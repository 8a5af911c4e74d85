/*
 * Event types for navigation. Login carries the signed-in user's info, logout is one shared
 * instance behind a private constructor, and a game switch carries the target game and a contest
 * id.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Navigation.Events
{
    public class LoginEvent : IEvent
    {
        public readonly SocialNetworkUserInfo UserInfo;

        public LoginEvent(SocialNetworkUserInfo userInfo)
        {
            UserInfo = userInfo;
        }
    }

    public class LogoutEvent : IEvent
    {
        /// <summary>
        /// Every logout publishes this same instance, since the constructor is private.
        /// </summary>
        public static readonly LogoutEvent Default = new LogoutEvent();

        private LogoutEvent() { }
    }

    public class SwitchGameEvent : IEvent
    {
        public readonly GameModel GameId;
        public readonly long ContestId;
        /// <summary>
        /// ContestId defaults to -1 when the caller passes none.
        /// </summary>
        public SwitchGameEvent(GameModel gameId, long contestId = -1)
        {
            GameId = gameId;
            ContestId = contestId;
        }
    }
}
