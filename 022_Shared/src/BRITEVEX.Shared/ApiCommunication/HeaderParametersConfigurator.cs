/*
 * Keeps the user_id and session_id header values in one dictionary, seeded from the game session.
 * The values are updated in place whenever SessionEventAggregator reports a new session, and
 * ParametersChanged is then raised with that same dictionary. GetHeaderParameters returns the live
 * instance, so holders see later updates. Dispose removes the session subscription, after which
 * the values stop changing.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.Model;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Shared.ApiCommunication
{
    public class HeaderParametersConfigurator : IDisposable
    {
        public const string UserId = "user_id";
        public const string SesionId = "session_id";

        private readonly SessionEventAggregator _sessionEventAggregator;
        private readonly Dictionary<string, string> _sessionParameters;

        /// <summary>
        /// The empty initial handler lets ParametersChanged be invoked with no subscribers and no
        /// null check.
        /// </summary>
        public event Action<Dictionary<string, string>> ParametersChanged = parameters => { };

        public HeaderParametersConfigurator(IGameSession gameSession, SessionEventAggregator sessionEventAggregator)
        {
            _sessionParameters = new Dictionary<string, string>
            {
                { UserId, gameSession.UserId },
                { SesionId, gameSession.SessionId },
            };

            _sessionEventAggregator = sessionEventAggregator;
            _sessionEventAggregator.SessionChanged.Subscribe(OnSessionChanged);
        }

        public Dictionary<string, string> GetHeaderParameters()
        {
            return _sessionParameters;
        }

        private void OnSessionChanged(ServerSession session)
        {
            _sessionParameters[UserId] = session.UserId;
            _sessionParameters[SesionId] = session.SessionId;

            ParametersChanged(_sessionParameters);
        }

        public void Dispose()
        {
            _sessionEventAggregator.SessionChanged.Unsubscribe(OnSessionChanged);
        }
    }
}
