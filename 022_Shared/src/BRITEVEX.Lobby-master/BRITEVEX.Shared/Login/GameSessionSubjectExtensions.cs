/*
 * Lets an ISubject<GameSession> take a plain Action handler by handing both to
 * ObservableReplayExtensions.SubscribeHandler and returning the IDisposable it gives.
 */
using System;
using System.Reactive.Subjects;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Login
{
    public static class GameSessionSubjectExtensions
    {
        public static IDisposable Subscribe(this ISubject<GameSession> subject, Action<GameSession> handler)
        {
            return Core.Events.ObservableReplayExtensions.SubscribeHandler(subject, handler);
        }
    }
}
