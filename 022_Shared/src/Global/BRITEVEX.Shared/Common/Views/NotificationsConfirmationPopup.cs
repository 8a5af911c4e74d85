/*
 * Shows a notification confirmation popup with a single OK button. Both OK and the close button
 * end it, and the result carries no data. InitializeComponents binds the scene objects by id
 * before the constructor body sets the button caption and the handlers.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneRenvatraNotificationPopup@.object", ScreenConstructor.Auto)]
    public class NotificationsConfirmationPopup : Popup<Unit>
    {
        protected TextSceneObject _title2Txt;
        protected TextSceneObject _title1Txt;
        protected Button _okBtn;
        protected TextSceneObject _line3Txt;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line2Txt;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        public NotificationsConfirmationPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _btnName.Text = AppResources.Popups_btnName_Ok;
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
            // The base class helper wires up the close button, so this popup can also be dismissed
            // without pressing OK.
            HandleCloseButton(_closeBtn);
        }

        protected override void InitializeComponents()
        {
            _title2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Title2Txt"));
            _title1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Title1Txt"));
            _okBtn = _sceneObject.FindById<Button>(FastString.Make("OkBtn"));
            _line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            // Searched under _okBtn, so it must come after _okBtn is found.
            _btnName = _okBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
