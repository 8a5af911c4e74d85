/*
 * Builds the developer service popup panel. Controls and their caption labels are found in the
 * scene by id, captions are filled in, and each click becomes one of the public events, so
 * subscribers do the real work. Check boxes report their new state as the negation of their Down
 * flag, and SetOptions writes current settings back with the same inversion: a box with Down false
 * means the option is on.
 */
using System;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Arena.Arena.ClassicRoom.Help;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Arena.Dev.UI
{
    /// <summary>
    /// InitializeComponents fills every control field below from ids in this scene object, so
    /// renaming an object in the scene needs the matching id string changed too.
    /// </summary>
    [SceneResource("Popups/ServicePopup/sceneServicePopupContent.object", ScreenConstructor.InitCalledInPrefab)]
    public class ServicePopupContent : UIControl
    {
        protected Button _allPopups;
        protected Button _megaBonusBtn;
        protected Button _lottoBtn;
        protected Button _boom;
        protected Button _testBtn;
        protected Button _sendLogsBtn;
        protected CheckBox _slowResponseCheckbox;
        protected CheckBox _paymentFailedCheckbox2;
        protected CheckBox _paymentFailedCheckbox1;
        protected CheckBox _logsCheckbox;
        protected TextSceneObject _slowResponseLineTxt;
        protected TextSceneObject _paymentsTxt2;
        protected TextSceneObject _paymentsTxt1;
        protected TextSceneObject _logsTxt;
        protected TextSceneObject _allPopupsBtnName;
        protected TextSceneObject _megaBonusBtnBtnName;
        protected TextSceneObject _lottoBtnBtnName;
        protected TextSceneObject _boomBtnName;
        protected TextSceneObject _testBtnBtnName;
        protected TextSceneObject _sendLogsBtnBtnName;
        protected TextSceneObject _slowResponseCheckboxBtnName;
        protected TextSceneObject _paymentFailedCheckbox2BtnName;
        protected TextSceneObject _paymentFailedCheckbox1BtnName;
        protected TextSceneObject _logsCheckboxBtnName;

        /// <summary>
        /// The body uses the fields at once, so it relies on InitializeComponents having filled
        /// them before it runs; a field left null there would throw here.
        /// </summary>
        public ServicePopupContent(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _testBtn.Visible = false;
            _logsCheckbox.Clicked += LogCheckboxOnClicked;
            _sendLogsBtn.Clicked += SendLogsClicked;
            _paymentsTxt1.Text = AppResources.VerifyFailMore;
            _paymentsTxt2.Text = AppResources.VerifyFailLess;
            _lottoBtnBtnName.Text = "Lotto";
            _megaBonusBtnBtnName.Text = "MegaBonus";
            _allPopupsBtnName.Text = "AllPopups";
            _slowResponseLineTxt.Text = AppResources.Popups_line_SlowNet;
            // Down is read when the click is handled and then negated, the same mapping that
            // SetOptions applies in reverse.
            _slowResponseCheckbox.Clicked += () => ToggleSlowResponse(!_slowResponseCheckbox.Down);
            _paymentFailedCheckbox1.Clicked += VerifyShouldFailBeforeUpdate;
            _paymentFailedCheckbox2.Clicked += VerifyShouldFailAfterUpdate;
            // Wrapping each event in a lambda makes the button call whatever delegates the event
            // holds at click time. Subscribing the event's delegate directly would capture only
            // the handlers present during construction and miss later subscribers.
            _lottoBtn.Clicked += () => LottoClicked();
            _megaBonusBtn.Clicked += () => MegaBonusClicked();
            _allPopups.Clicked += () => AllPopupsClicked();
            _sendLogsBtnBtnName.Text = AppResources.Popups_btnName_SendLogs;
            _boomBtnName.Text = AppResources.Popups_btnName_Boom;
            _boom.Clicked += () => Boom();
        }

        private void SendLogsClicked() => SendLogs();

        private void LogCheckboxOnClicked() => ToggleLogs(!_logsCheckbox.Down);

        private void VerifyShouldFailBeforeUpdate() 
            => ToggleVerifyShouldFailBeforeUpdate(!_paymentFailedCheckbox1.Down);

        private void VerifyShouldFailAfterUpdate() 
            => ToggleVerifyShouldFailAfterUpdate(!_paymentFailedCheckbox2.Down);

        /// <summary>
        /// Call this after construction to bring the boxes in line with current state. For example,
        /// showRunningLog true and slowInternet false set the logs box to Down false and the slow
        /// network box to Down true. The payment boxes read PaymentApi's static flags, not the
        /// parameters.
        /// </summary>
        public void SetOptions(bool showRunningLog, bool slowInternet)
        {
            _logsCheckbox.Down = !showRunningLog;
            _slowResponseCheckbox.Down = !slowInternet;
            _paymentFailedCheckbox1.Down = !PaymentApi.VerifyTransactionFailBeforeUpdate;
            _paymentFailedCheckbox2.Down = !PaymentApi.VerifyTransactionFailAfterUpdate;
        }

        /// <summary>
        /// Top-level controls are found in the root scene object, while each caption is found
        /// inside its own control under the shared id BtnName, so a control must be found before
        /// its label. The base call runs only after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _allPopups = _sceneObject.FindById<Button>(FastString.Make("AllPopups"));
            _megaBonusBtn = _sceneObject.FindById<Button>(FastString.Make("MegaBonusBtn"));
            _lottoBtn = _sceneObject.FindById<Button>(FastString.Make("LottoBtn"));
            _boom = _sceneObject.FindById<Button>(FastString.Make("Boom"));
            _testBtn = _sceneObject.FindById<Button>(FastString.Make("TestBtn"));
            _sendLogsBtn = _sceneObject.FindById<Button>(FastString.Make("SendLogsBtn"));
            _slowResponseCheckbox = _sceneObject.FindById<CheckBox>(FastString.Make("SlowResponseCheckbox"));
            _paymentFailedCheckbox2 = _sceneObject.FindById<CheckBox>(FastString.Make("PaymentFailedCheckbox2"));
            _paymentFailedCheckbox1 = _sceneObject.FindById<CheckBox>(FastString.Make("PaymentFailedCheckbox1"));
            _logsCheckbox = _sceneObject.FindById<CheckBox>(FastString.Make("LogsCheckbox"));
            _slowResponseLineTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("SlowResponseLineTxt"));
            _paymentsTxt2 = _sceneObject.FindById<TextSceneObject>(FastString.Make("PaymentsTxt2"));
            _paymentsTxt1 = _sceneObject.FindById<TextSceneObject>(FastString.Make("PaymentsTxt1"));
            _logsTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("LogsTxt"));
            _allPopupsBtnName = _allPopups.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _megaBonusBtnBtnName = _megaBonusBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _lottoBtnBtnName = _lottoBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _boomBtnName = _boom.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _testBtnBtnName = _testBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _sendLogsBtnBtnName = _sendLogsBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _slowResponseCheckboxBtnName = _slowResponseCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _paymentFailedCheckbox2BtnName = _paymentFailedCheckbox2.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _paymentFailedCheckbox1BtnName = _paymentFailedCheckbox1.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _logsCheckboxBtnName = _logsCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }

        /// <summary>
        /// Each event starts with an empty handler, so the click lambdas can raise it without a
        /// null check even when nobody has subscribed.
        /// </summary>
        public event Action LottoClicked = () => { };

        public event Action MegaBonusClicked = () => { };

        public event Action AllPopupsClicked = () => { };

        /// <summary>
        /// Carries only the requested state; nothing in this panel writes PaymentApi, so a
        /// subscriber must apply the change for SetOptions to show it next time.
        /// </summary>
        public event Action<bool> ToggleVerifyShouldFailBeforeUpdate = _ => { };

        public event Action<bool> ToggleVerifyShouldFailAfterUpdate = _ => { };

        public event Action<bool> ToggleLogs = _ => { };

        public event Action<bool> ToggleSlowResponse = _ => { };

        public event Action SendLogs = () => { };

        public event Action Boom = () => { };
    }
}
