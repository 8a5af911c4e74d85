/*
 * Shows a connection-lost popup built from a scene resource and lets callers pick one of three
 * texts through chained setters that each return the popup. The constructor wires the main button
 * to close the popup with Unit.Nothing and hands the close button to the base class. Each
 * Set...Text method first posts an event to the main button's state machine and then fills the
 * labels. WithoutCancellation only sets a flag that OnShow reads, so it must be called before the
 * popup is shown.
 */
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneConnectionLost@.object", ScreenConstructor.GameScreen)]
    public class ConnectionLostPopup : Popup<Evtero.Unit>
    {

        private readonly NavigationStack _navigationStack;

        protected Evtero.Scene.TextSceneObject _line2Txt;
        protected Evtero.Scene.TextSceneObject _line1Txt;
        protected Evtero.SceneV2.Widgets.Button _mainButton;
        protected Evtero.Scene.TextSceneObject _titleTxt;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.Scene.TextSceneObject _line3Txt;
        protected Evtero.Scene.TextSceneObject _btnName;

        /// <summary>
        /// The constructor subscribes to _mainButton right after the base constructor, so the
        /// lookups in InitializeComponents must already have run by then.
        /// </summary>
        public ConnectionLostPopup(Evtero.Scene.SceneObject rootSceneObject, NavigationStack navigationStack)
            : base(rootSceneObject)
        {
            _navigationStack = navigationStack;

            _mainButton.Clicked += () => { this.DoClose(Evtero.Unit.Nothing); };

            HandleCloseButton(_closeBtn);
        }

        public override void OnShow()
        {
            // When cancellation is off, the popup is unregistered from the navigation stack as it
            // is shown; with the default of true nothing happens here.
            if (!_canCancel)
            {
                _navigationStack.Unregister(this);
            }
        }

        private bool _canCancel = true;
        public ConnectionLostPopup WithoutCloseButton()
        {
            _closeBtn.Active = _closeBtn.Visible = false;

            return this;
        }

        public ConnectionLostPopup WithoutCancellation()
        {
            _canCancel = false;

            return this;
        }

        public ConnectionLostPopup SetGenericErrorText()
        {
            this.MainButton_UpGenericError();

            _line1Txt.Text = AppResources.Popups_sceneConnectionLost_line1Txt_OopsConnectionWasLost;
            _line2Txt.Text = AppResources.Popups_sceneConnectionLost_line2Txt_ClickToReconnect;
            _btnName.Text = AppResources.Popups_sceneConnectionLost_btnName_Reconnect;

            return this;
        }

        public ConnectionLostPopup SetLocalConnectionErrorText()
        {
            // Posts the same button event as the generic text; only the labels differ, and
            // _line3Txt keeps whatever text it already had.
            this.MainButton_UpGenericError();

            _line1Txt.Text = AppResources.Popups_sceneConnectionLos_line_InternetWasLost;
            _line2Txt.Text = AppResources.Popups_line_PleaseTryAgain;

            _btnName.Text = AppResources.Popups_btnName_Ok;

            return this;
        }

        public ConnectionLostPopup SetMachineDownloadErrorText(string machineName)
        {
            this.MainButton_UpMachineDownloadError();

            // machineName fills the format placeholder in the UnableToDownload resource string.
            _line1Txt.Text = string.Format(AppResources.Popups_sceneConnectionLost_line1Txt_UnableToDownload, machineName);
            _line2Txt.Text = AppResources.Popups_sceneConnectionLos_line_InternetWasLost;
            _line3Txt.Text = AppResources.Popups_line_PleaseTryAgain;

            _btnName.Text = AppResources.Popups_btnName_Ok;

            return this;
        }

        /// <summary>
        /// Posts the named event to the main button's state machine; the event name is the only
        /// thing that differs from MainButton_UpMachineDownloadError.
        /// </summary>
        public void MainButton_UpGenericError()
        {
            _mainButton.StateMachine.PostEvent(new Evtero.Events.ParamEvent<Evtero.FastString>("upGenericError"));
        }

        public void MainButton_UpMachineDownloadError()
        {
            _mainButton.StateMachine.PostEvent(new Evtero.Events.ParamEvent<Evtero.FastString>("upMachineDownloadError"));
        }

        protected override void InitializeComponents()
        {
            this._line2Txt = _sceneObject.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("Line2Txt"));
            this._line1Txt = _sceneObject.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("Line1Txt"));
            this._mainButton = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("MainButton"));
            this._titleTxt = _sceneObject.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("TitleTxt"));
            this._closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            // _line3Txt and _btnName are searched inside _mainButton rather than the root, so
            // _mainButton must be assigned before these two lookups.
            this._line3Txt = _mainButton.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("Line3Txt"));
            this._btnName = _mainButton.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            base.InitializeComponents();
        }

    }
}
