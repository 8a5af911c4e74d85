/*
 * Adds a ConnectToAppleSignIn event to the login mode awareness contract.
 */
using System;

namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToAppleSignInAware : IConnectToLoginModeAware
    {
        event Action ConnectToAppleSignIn;
    }
}
