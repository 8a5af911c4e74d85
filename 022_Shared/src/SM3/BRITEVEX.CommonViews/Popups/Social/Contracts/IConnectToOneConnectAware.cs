/*
 * Adds a ConnectToOneConnect event to the login mode awareness contract.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToOneConnectAware : IConnectToLoginModeAware
    {
        event Action ConnectToOneConnect;
    }
}
