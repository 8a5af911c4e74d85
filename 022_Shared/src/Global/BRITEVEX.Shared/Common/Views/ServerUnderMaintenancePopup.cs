/*
 * Shows a server maintenance message that the user can't dismiss from this class: the close button
 * is hidden and the back button does nothing. Scene objects are bound by id in
 * InitializeComponents before the constructor sets the message text.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/Maintenance/sceneAppUnderMaintenancePopup@.object", ScreenConstructor.Auto)]
    public class ServerUnderMaintenancePopup : Popup<GenericPopupResult>
    {
        protected TextSceneObject _titleTxt;
        protected MultilineTextSceneObject _line1Txt;
        protected Button _closeBtn;

        public ServerUnderMaintenancePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _line1Txt.Text = AppResources.Popups_line_MakingGameBetter;
            _closeBtn.Hidden = true;
        }

        /// <summary>
        /// Left empty on purpose, so the back button does not close the popup.
        /// </summary>
        protected override void OnBackButton() { }

        protected override void InitializeComponents()
        {
            _titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _line1Txt = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            base.InitializeComponents();
        }
    }
}
