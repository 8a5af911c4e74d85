/*
 * Disposable login screen that raises one event for each choice; WithAppleId returns the screen
 * type, so calls can be chained.
 */
namespace BRITEVEX.Arena.Login.UI
{
    using System;

    public interface ILoginScreen : IDisposable
    {
        event Action LaterClicked;

        event Action FacebookClicked;

        event Action OneConnectClicked;

        event Action AppleSignInClicked;

        ILoginScreen WithAppleId();
    }
}
