using System;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.ApplicationLoading
{
    /// <summary>
    /// Whether a newer version of the app is available, as the server said at the last login (its answer -705, which the
    /// login takes as the session's IsUpdatePossible); the login offers the update when it is.
    /// </summary>
    public class AppUpdateAvailabilityProvider
    {
        public AppUpdateAvailabilityProvider(SessionEventAggregator sessionEventAggregator)
        {
            sessionEventAggregator.UserLoggedInReplay.Subscribe(OnUserLoggedIn);
        }

        public bool NewVersionIsAvailable { get; private set; }

        private void OnUserLoggedIn(GameSession session)
        {
            NewVersionIsAvailable = session != null && session.IsUpdatePossible;
        }
    }
}
