/*
 * Defines a third reminder popup with its own scene file that returns the same
 * RegistrationInfoPopupResult values as RegistrationInfoPopup: OpenDetails from why-connect,
 * Connect from connect, and the HandleCloseButton behaviour from close. Unlike that popup, it
 * holds its title and two text lines as single multiline fields and has no title state switching.
 */
using Evtero.Scene;

namespace BRITEVEX.Shared.RegistrationReminders.Views
{
    [SYDENOR.Common.UI.SceneResource(
        "Popups/Reminders/sceneRegistrationInfo3Popup@.object",
        SYDENOR.Common.UI.ScreenConstructor.SceneV2)]
    public class RegistrationInfoWithDevicesPopup : SYDENOR.Common.UI.Popup<RegistrationInfoPopupResult>
    {
        #region Auto-generated

        protected MultilineTextSceneObject _line3Txt;
        protected MultilineTextSceneObject _line2Txt;
        protected MultilineTextSceneObject _title1Txt;
        protected Evtero.SceneV2.Widgets.Button _whyConnectBtn;
        protected Evtero.SceneV2.Widgets.Button _connectBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _whyTxt;
        protected TextSceneObject _btnName;

        /// <summary>
        /// The button fields must already be set when this body runs, so InitializeComponents has
        /// to have filled them by then.
        /// </summary>
        public RegistrationInfoWithDevicesPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            // Maps to the same results as RegistrationInfoPopup, so the same controller handlers
            // can serve either popup.
            _whyConnectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.OpenDetails);
            _connectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.Connect);
        }

        protected override void InitializeComponents()
        {
            _line3Txt = _sceneObject.FindById<MultilineTextSceneObject>(Evtero.FastString.Make("Line3Txt"));
            _line2Txt = _sceneObject.FindById<MultilineTextSceneObject>(Evtero.FastString.Make("Line2Txt"));
            _title1Txt = _sceneObject.FindById<MultilineTextSceneObject>(Evtero.FastString.Make("Title1Txt"));
            _whyConnectBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("WhyConnectBtn"));
            _connectBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("ConnectBtn"));
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            // Searched inside the why-connect button, which must be found first, as it is above.
            _whyTxt = _whyConnectBtn.FindById<TextSceneObject>(Evtero.FastString.Make("WhyTxt"));
            _btnName = _connectBtn.FindById<TextSceneObject>(Evtero.FastString.Make("BtnName"));

            base.InitializeComponents();
        }
        #endregion
    }
}
