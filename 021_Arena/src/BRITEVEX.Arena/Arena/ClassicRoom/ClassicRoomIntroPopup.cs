/*
 * Shows the classic-room intro popup. Its result type is Unit, so closing carries no information.
 * The constructor sets the button label and wires the close button through HandleCloseButton. The
 * spin-now button closes the popup with Unit.Nothing. InitializeComponents must have resolved
 * every field before the constructor body uses them.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.ClassicRoom
{
    /// <summary>
    /// Baked code for scene / Popups / ClassicRoomPreloader / sceneGameIconsPopup
    /// </summary>
    [SceneResource("Popups/ClassicRoomPreloader/sceneGameIconsPopup@.object", ScreenConstructor.Injected)]
    public class ClassicRoomIntroPopup : Popup<Unit>
    {
        protected Button _closeBtn;
        protected MultilineTextSceneObject _titleText;
        protected TextSceneObject _lite1Txt;
        protected TextSceneObject _lite2Txt;
        protected Button _spinNowBtn;
        protected TextSceneObject _btnName;
        public ClassicRoomIntroPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // The label text comes from localized resources rather than from the scene file.
            _btnName.Text = AppResources.Popups_btnName_SpinNow;
            HandleCloseButton(_closeBtn);
            // Spin-now is not a separate outcome here: it closes with the same Unit.Nothing value.
            _spinNowBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _titleText = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("TitleText"));
            _lite1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Lite1Txt"));
            _lite2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Lite2Txt"));
            _spinNowBtn = _sceneObject.FindById<Button>(FastString.Make("SpinNowBtn"));
            // BtnName is searched inside the spin-now button, so _spinNowBtn has to be resolved on
            // the line before.
            _btnName = _spinNowBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
