/*
 * Manages what hangs under one root scene object: a single current scene and at most one popup,
 * each positioned through the positioning service before being attached, with an optional fade
 * overlay under the popup. Init must run before any scene or popup call, because those use the
 * root and positioning service it stores. InitWithSceneProvider must run before BuildScene or
 * BuildSceneAsync, which hand the provider to each scene's Build. Dispose releases the provider
 * first, then detaches and disposes the current scene and the popup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext.Scene;
using Evtero.Scene;

namespace NewMinigameEngine.Core
{
    public class EvteroEngine:IEvteroEngine
    {
        /// <summary>
        /// Passed to every scene Build but not to Task.Run, so it only cancels what Build itself
        /// checks.
        /// </summary>
        private readonly CancellationToken _cancellationToken;
        private SceneObject _root;
        private IScenePositioningService _scenePositioningService;
        private FadeSceneObject _fadeScene;
        private Game _game;
        public ISceneProvider SceneProvider { get; private set; }
        public SceneObject CurrentScene { get; private set; }
        public SceneObject Popup { get; private set; }

        public EvteroEngine(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
        }

        public void Init(Game game, 
            SceneObject root, 
            IScenePositioningService scenePositioningService)
        {
            _root = root;
            _game = game;
            _scenePositioningService = scenePositioningService;
            // The overlay exists from Init on, so RemovePopup always has a non-null object to
            // detach even if no popup asked for a fade.
            _fadeScene = new FadeSceneObject(game);
            _fadeScene.DrawOrder = _scenePositioningService.FooterDrawOrder - 1;
        }

        public void InitWithSceneProvider(ISceneProvider sceneProvider)
        {
            SceneProvider = sceneProvider;
        }

        public void Dispose()
        {
            if (SceneProvider != null)
            {
                SceneProvider.Dispose();
            }
            UnloadScene();
            RemovePopup();
        }

        public void SetAsCurrentScene(SceneObject scene, 
            bool isNeedDeinitializePrev = true)
        {
            // The old scene is detached and disposed before the new one is centred and attached;
            // pass false to skip its Deinitialize call.
            UnloadScene(isNeedDeinitializePrev);
            CurrentScene = scene;
            CenterScene(CurrentScene);
            _root.AddChild(CurrentScene);
        }

        private void UnloadScene(bool isNeedDeinitialize = true)
        {
            if (CurrentScene == null)
            {
                return;
            }
            // Removal uses Dispose mode, so the scene is disposed before Deinitialize is called on
            // it.
            _root.RemoveChild(CurrentScene, ComponentRemoveMode.Dispose);
            if (isNeedDeinitialize)
            {
                CurrentScene.Deinitialize();
            }
        }

        public void AddAsPopup(SceneObject popup, 
            bool isNeedDeinitializePrev = true, 
            bool isFadeNeed = true, 
            float fadeAmount = 0.5f)
        {
            RemovePopup(isNeedDeinitializePrev);
            // With FooterDrawOrder 10, the popup gets order 10 and the fade overlay 9, keeping the
            // overlay one step below the popup.
            popup.DrawOrder = _scenePositioningService.FooterDrawOrder;
            Popup = popup;
            if (isFadeNeed)
            {
                // A fresh overlay each time, since RemovePopup disposes the previous one.
                _fadeScene = new FadeSceneObject(_game);
                _fadeScene.DrawOrder = _scenePositioningService.FooterDrawOrder - 1;
                _fadeScene.Fade = fadeAmount;
                _root.AddChild(_fadeScene);
            }
            CenterScene(Popup);
            _root.AddChild(Popup);
        }

        public void RemovePopup(bool isNeedDeinitialize = true)
        {
            if (Popup == null)
            {
                return;
            }
            _root.RemoveChild(Popup, ComponentRemoveMode.Dispose);
            // The overlay is detached along with the popup whether or not the last AddAsPopup
            // asked for a fade.
            _root.RemoveChild(_fadeScene, ComponentRemoveMode.Dispose);
            if (isNeedDeinitialize)
            {
                Popup.Deinitialize();
            }
            Popup = null;
        }

        private void CenterScene(SceneObject scene)
        {
            // Centres against the scene's own Game, then lets the service adjust the slot
            // coordinate system position; both run before the scene is attached.
            _scenePositioningService.CenterScene(
                scene,
                scene.Game);
            _scenePositioningService.FixSlotCoordinateSystemPosition(scene);          
        }

        public async Task<T> BuildSceneAsync<T>(
            Func<T> func) where T : SceneBase
        {
            // The factory runs on the caller's thread; only Build and Initialize move to a
            // thread-pool thread.
            var scene = func.Invoke();
            await Task.Run(() =>
            {
                scene.Build(SceneProvider, _cancellationToken);
                scene.Scene.Initialize();
            });
            
            return scene;
        }

        public T BuildScene<T>(Func<T> func) where T : SceneBase
        {
            var scene = func.Invoke();
            scene.Build(SceneProvider, _cancellationToken);
            scene.Scene.Initialize();
            
            return scene;
        }
    }
}
