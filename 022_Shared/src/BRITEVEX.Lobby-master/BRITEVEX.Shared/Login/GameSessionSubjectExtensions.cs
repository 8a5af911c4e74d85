using System;
using System.Reactive.Subjects;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Login
{
    /// <summary>
    /// The session streams (SessionEventAggregator.UserLoggedIn) as the login's listeners use them: a handler
    /// subscribed by Subscribe(handler) is later let go by Unsubscribe(handler) (AuthenticationExternalDataUpdater).
    /// </summary>
    public static class GameSessionSubjectExtensions
    {
        public static IDisposable Subscribe(this ISubject<GameSession> subject, Action<GameSession> handler)
        {
            return Core.Events.ObservableReplayExtensions.SubscribeHandler(subject, handler);
        }
    }
}
