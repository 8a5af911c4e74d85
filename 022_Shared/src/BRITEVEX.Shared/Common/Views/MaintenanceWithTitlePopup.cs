/*
 * Shows a maintenance popup from a scene resource with a title, a multiline message and a single
 * OK button that closes it. InitializeComponents resolves the children by id, and the constructor
 * then wires the button. Callers set the message through the chainable WithText.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Resources;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource(@"Popups/Maintenance/sceneTRSUnderMaintenancePopup@.object")]
    public class MaintenanceWithTitlePopup : Popup<Unit>
    {
        protected Button _closeBtn;
        protected TextSceneObject _titleTxt;
        protected MultilineTextSceneObject _line1Txt;
        protected TextSceneObject _btnName;


        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make(@"CloseBtn"));
            _titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make(@"TitleTxt"));
            _line1Txt = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make(@"Line1Txt"));
            // The caption is found inside the close button, which doubles as the OK button.
            _btnName = _closeBtn.FindById<TextSceneObject>(FastString.Make(@"BtnName"));
            base.InitializeComponents();
        }

        public MaintenanceWithTitlePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // There is only one button: HandleCloseButton makes it dismiss the popup, and the next
            // line relabels it as OK.
            HandleCloseButton(_closeBtn);
            _btnName.Text = AppResources.Popups_btnName_Ok;
        }

        /// <summary>
        /// Returns the same popup so the call can be chained right after construction. Only the
        /// multiline body text is set here.
        /// </summary>
        public MaintenanceWithTitlePopup WithText(string text)
        {
            _line1Txt.Text = text;
            return this;
        }
    }
}
