/*
 * Asks a player in standalone mode to connect before collecting and closes with a
 * RegistrationInfoPopupResult the caller acts on. Connect returns Connect, the why button returns
 * OpenDetails, and the close button is handed to the base class's HandleCloseButton.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Gifts.View {
    [SceneResource("Popups/Reminders/sceneSAModePopup@.object")]
    public partial class CollectInStandaloneModePopup : Popup<RegistrationInfoPopupResult> {
        protected MultilineTextSceneObject _line1Txt;
        protected TextSceneObject _titleTxt;
        protected Button _connectBtn;
        protected Button _whyConnectBtn;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;
        protected TextSceneObject _whyTxt;

        /// <summary>
        /// Like other popups here, it relies on InitializeComponents having filled the fields
        /// before this body runs, since it sets the title and wires buttons right away.
        /// </summary>
        public CollectInStandaloneModePopup(SceneObject rootSceneObject)
            : base(rootSceneObject) {
            HandleCloseButton(_closeBtn);
            _titleTxt.Text = AppResources.Popups_title_AlmostThereEMark;
            _whyConnectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.OpenDetails);
            _connectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.Connect);
        }

        /// <summary>
        /// BtnName is looked up inside the connect button and WhyTxt inside the why button, and the
        /// base call comes after all lookups.
        /// </summary>
        protected override void InitializeComponents() {
            _line1Txt = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _connectBtn = _sceneObject.FindById<Button>(FastString.Make("ConnectBtn"));
            _whyConnectBtn = _sceneObject.FindById<Button>(FastString.Make("WhyConnectBtn"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _btnName = _connectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _whyTxt = _whyConnectBtn.FindById<TextSceneObject>(FastString.Make("WhyTxt"));
            base.InitializeComponents();
        }
    }
}
