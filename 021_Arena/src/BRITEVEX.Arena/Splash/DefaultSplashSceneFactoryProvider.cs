/*
 * Splash factory provider that only sets the content provider the base class uses to build scene
 * factories.
 */
using ContentSystem;
using Evtero.Content;
using SYDENOR.Common.Screen;

namespace BRITEVEX.Arena.Splash
{
    public class DefaultSplashSceneFactoryProvider : SplashSceneFactoryProviderBase
    {
        public DefaultSplashSceneFactoryProvider(IContentProvider contentProvider, ScreenManager screenManager, string platformName) 
            : base(screenManager, platformName)
        {
            ContentProvider = contentProvider;
        }
    }
}
