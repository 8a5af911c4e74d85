/*
 * Relays each logged-in user's id to static listeners: once ActivateExternalListeners subscribes
 * to the aggregator's UserLoggedIn, every login runs UpdateExternalData, which raises
 * AuthenticationDataReceived with the session's user id, and Dispose removes that subscription.
 */
using System;
using Core.Events;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Login
{
    public class AuthenticationExternalDataUpdater : IDisposable
    {
        /// <summary>
        /// Starts with a no-op handler, so raising it needs no null check even when nobody has
        /// subscribed.
        /// </summary>
        public static event Action<string> AuthenticationDataReceived = _ => { }; 

        private readonly SessionEventAggregator _sesionEventAggregator;

        public AuthenticationExternalDataUpdater(SessionEventAggregator sesionEventAggregator)
        {
            _sesionEventAggregator = sesionEventAggregator;
        }

        public void Dispose()
        {
            _sesionEventAggregator.UserLoggedIn.Unsubscribe(UpdateExternalData);
        }

        public void ActivateExternalListeners()
        {
            _sesionEventAggregator.UserLoggedIn.Subscribe(UpdateExternalData);
        }

        public void UpdateExternalData(GameSession gameSession)
        {
            var userId = gameSession.Session.UserId;
            AuthenticationDataReceived(userId);
        }
    }
}
