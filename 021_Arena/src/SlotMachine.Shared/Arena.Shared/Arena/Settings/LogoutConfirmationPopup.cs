/*
 * Builds a yes/no sign-out confirmation popup from a scene resource. It looks up two buttons and
 * six text objects by id, sets the button labels from app resources, and closes the popup with Yes
 * or No depending on which button is clicked. The caller receives that choice as the popup's
 * YesNoPopupResult.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.Settings
{
    [SceneResource("Popups/sceneLogOffPopup@.object", ScreenConstructor.Create)]
    public class LogoutConfirmationPopup : Popup<YesNoPopupResult>
    {
        protected Button _noBtn;
        protected Button _yesBtn;
        protected TextSceneObject _title2Txt;
        protected TextSceneObject _title1Txt;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _noBtnBtnName;
        protected TextSceneObject _yesBtnBtnName;

        public LogoutConfirmationPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            // These handlers and the label assignments below read fields that only
            // InitializeComponents assigns. The constructor body therefore depends on that
            // override having already run inside the base constructor call; otherwise the fields
            // would still be null here.
            _yesBtn.Clicked += () => DoClose(YesNoPopupResult.Yes);
            _noBtn.Clicked += () => DoClose(YesNoPopupResult.No);

            _yesBtnBtnName.Text = AppResources.Popups_sceneLogOffPopup_yesBtnBtnName_SignOut;
            _noBtnBtnName.Text = AppResources.Popups_btnName_Cancel;
        }

        protected override void InitializeComponents()
        {
            _noBtn = _sceneObject.FindById<Button>("NoBtn");
            _yesBtn = _sceneObject.FindById<Button>("YesBtn");
            _title2Txt = _sceneObject.FindById<TextSceneObject>("Title2Txt");
            _title1Txt = _sceneObject.FindById<TextSceneObject>("Title1Txt");
            _line1Txt = _sceneObject.FindById<TextSceneObject>("Line1Txt");
            _line2Txt = _sceneObject.FindById<TextSceneObject>("Line2Txt");
            // Each label is looked up under its own button rather than under the root, because
            // both buttons hold a child with the same id, BtnName.
            _noBtnBtnName = _noBtn.FindById<TextSceneObject>("BtnName");
            _yesBtnBtnName = _yesBtn.FindById<TextSceneObject>("BtnName");

            base.InitializeComponents();
        }
    }
}
