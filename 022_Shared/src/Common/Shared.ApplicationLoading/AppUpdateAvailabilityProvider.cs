/*
 * Subscribes to UserLoggedInReplay in its constructor; each notification overwrites
 * NewVersionIsAvailable with the session's IsUpdatePossible, or with false for a null session.
 */
using System;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.ApplicationLoading
{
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
