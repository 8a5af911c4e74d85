/*
 * Splash screen whose view is a DynamicSplashScreen, built from the scene path on that class's
 * resource attribute and a background node supplied from outside. It keeps the background for its
 * whole life: Remove detaches the background from the view before base removal, and Dispose
 * disposes the background after the base.
 */
using ContentSystem.Scenes;
using SceneFactory = ContentSystem.Scenes.SceneFactory;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SF.UI.Legacy.Settings;
using BRITEVEX.Arena.SessionsKilled.View;

namespace BRITEVEX.Arena.Splash.Dynamic
{
    public class ApplicationDynamicSplashScreen : SplashScreen
    {
        private readonly AbstractNode _background;
        private DynamicSplashScreen _splashScreen;

        public ApplicationDynamicSplashScreen(ContainerNode root, SceneFactory sceneFactory, AbstractNode background) : base(root, sceneFactory)
        {
            _background = background;
        }

        protected override void CreateSplashScreen()
        {
            var splashScreen = SceneFactory.CreateAndInitialize<ContainerNode>(typeof(DynamicSplashScreen).GetResourceMetadata<SceneResourceAttribute>().Path);
            // Passes no content manager, so the view works only with the scene nodes already
            // created.
            var dynamicSplashScreen = new DynamicSplashScreen(splashScreen, null, _background);

            Screen = dynamicSplashScreen;
            // Draw order -1 is set on the view's node right after it becomes Screen.
            Screen.AsNode.DrawOrder = -1;
            _splashScreen = dynamicSplashScreen;
        }

        public override void Remove()
        {
            _splashScreen.Remove();
            base.Remove();
        }

        public override void Dispose()
        {
            base.Dispose();
            _background.DisposeIfNotNull();
        }
    }
}
