/*
 * Shows a timed popup announcing a new app version. The caller sets the text and how many seconds
 * it stays up. Once shown, the popup waits that long, runs its container's "out" state and then
 * closes with a Close result. Its button opens the marketplace update page, and the scene's
 * animation callbacks forward named events to node state machines.
 */
using System;
using System.Threading;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.SceneResources;
using SYDENOR.Common.UI;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.InApp.Views
{
    [SceneResource("VersionUpgrade/Notification/sceneNotification.object", ScreenConstructor.SharedCM, SceneVersion.RevisedAA)]
    public class VersionUpdateNotification : PopupV3<InAppPopupResult>
    {
        /// <summary>
        /// Seconds the popup stays up before closing. It is read only when OnShow starts, so it
        /// stays 0 (close almost at once) unless SetTimeToShow is called first.
        /// </summary>
        private float _timeToShow;

        private readonly IApplicationMarketplace _applicationMarketplace;

        public VersionUpdateNotification(ContainerNode sceneObject, IHierarchicContentManager contentManager,
            IApplicationMarketplace applicationMarketplace)
            : base(sceneObject, contentManager)
        {
            _applicationMarketplace = applicationMarketplace;

            // Relies on _upgBtn already being assigned by InitializeComponents when the
            // constructor body runs. Clicking opens the update page but does not close the popup.
            _upgBtn.Clicked += OnUpdateButtonClicked;
        }

        #region [Scene Instance]
        public ControlNode _notificationContainer;
        public MultilineBitmapTextNode _titleTxt;
        public ButtonNode _upgBtn;
        public BitmapTextNode _btnTxt2;
        public BitmapTextNode _btnTxt1;
        #endregion

        #region Exposed methods

        public void SetTimeToShow(float seconds)
        {
            _timeToShow = seconds;
        }

        public void SetText(string text)
        {
            _titleTxt.TextBlockRenderer.Text = text;
        }
        #endregion

        #region Overrides

        public override async void OnShow()
        {
            base.OnShow();
            // The wait follows the frame pulse and cannot be cancelled; for example, after
            // SetTimeToShow(5) the popup stays up for five seconds as counted by GameTimer.
            await GameTimer.Wait(TimeSpan.FromSeconds(_timeToShow), FramePulse, CancellationToken.None);

            // The "out" event is awaited so DoClose runs only after the asynchronous exit step
            // finishes.
            await _notificationContainer.PostStateMachineEventAsync("out", CancellationToken.None);
            DoClose(InAppPopupResult.Close);
        }
        #endregion

        #region Event handlers
        private void OnUpdateButtonClicked()
        {
            _applicationMarketplace.OpenUpdatePage();
        }

        #endregion

        #region Animation events
        /// <summary>
        /// Scene animation callbacks: each forwards one named event to the matching node's state
        /// machine without waiting.
        /// </summary>
        public void NotificationContainer_Show()
        {
            _notificationContainer.PostStateMachineEvent("show");
        }
        public void NotificationContainer_Out()
        {
            _notificationContainer.PostStateMachineEvent("out");
        }
        public void UpgBtn_NoSoundHover()
        {
            _upgBtn.PostStateMachineEvent("noSoundHover");
        }
        public void UpgBtn_YesSoundHover()
        {
            _upgBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void UpgBtn_Up()
        {
            _upgBtn.PostStateMachineEvent("up");
        }
        public void UpgBtn_Confirmed()
        {
            _upgBtn.PostStateMachineEvent("confirmed");
        }
        #endregion

        protected override void InitializeComponents()
        {
            // The container is looked up first because the title and button are searched inside
            // it, and the button texts inside the button. Base initialization runs only after
            // every field is set.
            _notificationContainer = _sceneObject.FindById<ControlNode>("NotificationContainer");
            _titleTxt = _notificationContainer.FindById<MultilineBitmapTextNode>("TitleTxt");
            _upgBtn = _notificationContainer.FindById<ButtonNode>("UpgBtn");
            _btnTxt2 = _upgBtn.FindById<BitmapTextNode>("btnTxt2");
            _btnTxt1 = _upgBtn.FindById<BitmapTextNode>("btnTxt1");
            base.InitializeComponents();
        }
    }
}
