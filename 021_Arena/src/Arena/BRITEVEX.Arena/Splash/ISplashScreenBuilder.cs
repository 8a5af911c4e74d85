/*
 * Disposable builder whose GetSplashScreen is annotated as never returning null.
 */
namespace BRITEVEX.Arena.Splash
{
    using System;

    using JetBrains.Annotations;

    public interface ISplashScreenBuilder : IDisposable
    {
        [NotNull]
        ISplashScreen GetSplashScreen();
    }
}
