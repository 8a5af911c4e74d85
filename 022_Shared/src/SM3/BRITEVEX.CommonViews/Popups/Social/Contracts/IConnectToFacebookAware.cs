/*
 * Extends the login mode awareness contract with a ConnectToFacebook event.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToFacebookAware : IConnectToLoginModeAware
    {
        event Action ConnectToFacebook;
    }
}
