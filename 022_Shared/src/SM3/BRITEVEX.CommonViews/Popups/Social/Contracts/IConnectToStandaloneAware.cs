/*
 * Extends the login mode awareness contract with a ConnectToStandalone event.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToStandaloneAware : IConnectToLoginModeAware
    {
        event Action ConnectToStandalone;
    }
}
