/*
 * Shows and hides a loading screen with a spinner overlay under a root scene object, building it
 * lazily on the first Show. Show adds it at most once until Hide is called. Hide with
 * TakeOwnership drops the instance, so the next Show builds a new one; other modes keep it for
 * reuse.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena
{
    public class SpinnerSplash : ISplash
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SpinnerSplash");

        public SpinnerSplash(SceneFactory sceneFactory, SceneObject root)
        {
            _sceneFactory = sceneFactory;
            _root = root;
        }

        private void CreateSplash()
        {
			Log.Info(LogCategory.UiEngine | LogCategory.Init, "Preparing splash...");

			var spinnerSceneProtected = _sceneFactory.Create<SceneResourceAttribute>(typeof (SpinnerOverlay),true);
			var loadingScreenProtected = _sceneFactory.Create<SceneResourceAttribute>(typeof (LoadingScreen),true);

			_splash = LoadingScreen.Create(loadingScreenProtected.Scene,
				new SpinnerOverlay(spinnerSceneProtected.Scene));

            _splash.DrawOrder = -1;
		    // Both scenes' content manager resources are handed to the splash, tying the lifetime
		    // of their loaded content to the splash object.
		    _splash.AddOwnerhip(spinnerSceneProtected.ContentManagerResource);
		    _splash.AddOwnerhip(loadingScreenProtected.ContentManagerResource);

			Log.Info(LogCategory.UiEngine | LogCategory.Init,"Splash is ready!");
        }

        public void Show()
        {
            if (_splash == null)
            {
                CreateSplash();
            }

            if (!_isShown)
            {
                _root.AddChild(_splash);
                _isShown = true;
            }
        }

        public void Hide(ComponentRemoveMode removeMode)
        {
            // Only TakeOwnership clears the reference; the shown flag is reset in every mode so a
            // later Show adds the splash again.
            _root.RemoveChild(_splash, removeMode);
            if (removeMode == ComponentRemoveMode.TakeOwnership)
            {
                _splash = null;
            }
            _isShown = false;
        }

        private readonly SceneFactory _sceneFactory;
        private readonly SceneObject _root;
        private SceneObject _splash;
        private bool _isShown;
    }
}
