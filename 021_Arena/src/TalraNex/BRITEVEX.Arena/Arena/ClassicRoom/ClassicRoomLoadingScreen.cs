/*
 * Shows the classic-room preloader screen. The constructor has the UI factory build and initialize
 * a spinner overlay, then attaches it under a placeholder node. The placeholder is resolved in
 * InitializeComponents, so it must already be set when the constructor body runs.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Arena.Arena.ClassicRoom
{
    /// <summary>
    /// Baked code for scene / ClassicRoomPreloader / sceneClassicRoomPreloader
    /// </summary>
    [SceneResource("ClassicRoomPreloader/sceneClassicRoomPreloader@.object", ScreenConstructor.Injected)]
    public class ClassicRoomLoadingScreen : UIControl
    {
        protected MultilineTextSceneObject _line1;
        protected SceneObject _preloader_placeholder;
        public ClassicRoomLoadingScreen(SceneObject rootSceneObject, UIFactory uiFactory) : base(rootSceneObject)
        {

            // CreateAndInitialize returns a ready spinner, which only needs to be attached to the
            // scene.
            var preloader = uiFactory.CreateAndInitialize<SpinnerOverlay>();
            // Parenting the spinner to the placeholder places it where the scene file reserves
            // space for it.
            _preloader_placeholder.AddChild(preloader);
        }

        protected override void InitializeComponents()
        {
            _line1 = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("line1"));
            _preloader_placeholder = _sceneObject.FindById<SceneObject>(FastString.Make("preloader_placeholder"));
            base.InitializeComponents();
        }
    }
}
