/*
 * Adds a ConnectToMailru event to the login mode awareness contract.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToMailruAware : IConnectToLoginModeAware
    {
        event Action ConnectToMailru;
    }
}
