/*
 * Extends the login mode awareness contract with a ConnectToOdnoklassniki event.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToOdnoklassnikiAware : IConnectToLoginModeAware
    {
        event Action ConnectToOdnoklassniki;
    }
}
