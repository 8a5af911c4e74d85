/*
 * Wraps the loading scene and places a SpinnerOverlay inside the preloader placeholder. It also
 * exposes show and hide calls for the back-to-lobby label, which post named events to that label's
 * state machine. The public constructor builds the overlay through the UIFactory, while the static
 * Create method takes an overlay that has already been built.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Arena.Login.UI
{
    [SceneResource("Login/sceneLoading@.object", ScreenConstructor.Create)]
    public class LoadingScreen : UIControl
    {
        protected SceneObject _backToLobbyLabel;
        protected SceneObject _preloader_placeholder;
        protected TextSceneObject _backToLobbyText;

        public LoadingScreen(SceneObject rootSceneObject, UIFactory uiFactory) :
            this(
                rootSceneObject,
                uiFactory.CreateAndInitialize<SpinnerOverlay>())
        {
        }

        /// <summary>
        /// This body runs after the base constructor, so _preloader_placeholder has to be set by
        /// InitializeComponents before the overlay can become its child.
        /// </summary>
        private LoadingScreen(SceneObject rootSceneObject, SpinnerOverlay overlay) :
            base(rootSceneObject)
        {
            _preloader_placeholder.AddChild(overlay);
        }

        public static LoadingScreen Create(SceneObject rootSceneObject, SpinnerOverlay overlay)
        {
            return new LoadingScreen(rootSceneObject, overlay);
        }

        public void BackToLobbyLabel_ShowElement()
        {
            // The label does not change here directly: it reacts to the posted event name through
            // its own state machine, so the string has to match a state defined in the scene.
            _backToLobbyLabel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void BackToLobbyLabel_HideElement()
        {
            _backToLobbyLabel.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        protected override void InitializeComponents()
        {
            _backToLobbyLabel = _sceneObject.FindById<SceneObject>("BackToLobbyLabel");
            _preloader_placeholder = _sceneObject.FindById<SceneObject>("preloader_placeholder");
            // _backToLobbyText is searched for under the label, so the label lookup has to come
            // first.
            _backToLobbyText = _backToLobbyLabel.FindById<TextSceneObject>("BackToLobbyText");
            base.InitializeComponents();
        }
    }
}
