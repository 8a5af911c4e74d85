/*
 * Adds a ConnectToVkontakte event to the login mode awareness contract.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToVkontakteAware : IConnectToLoginModeAware
    {
        event Action ConnectToVkontakte;
    }
}
