/*
 * Shows a maintenance notice with a countdown, and keeps its reconnect button disabled until the
 * countdown ends. The caller sets the wait time with WithWaitTime. OnInitialize then fills the
 * texts, starts the injected CountDownTimer and subscribes to it. Each Tick rewrites the mm:ss
 * counter, and Expire shows zero and enables the reconnect button. OnDeinitialize stops the timer,
 * detaches from it and disposes it. While the button is disabled the back button is ignored, so
 * the wait cannot be skipped that way.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.CommonViews.Init;
using SM.Utils;
using ContainerNode = Evtero.Scene.V3.ContainerNode;

namespace BRITEVEX.CommonViews.Popups
{
    [SceneResource("Popups/Maintenance/sceneReconnectMaintenancePopup@.object")]
    public class AppReconnectMaintenancePopup : PopupV3<GenericPopupResult>
    {
        private readonly CountDownTimer _countDownTimer;
        private readonly ICommonTextResources _commonTextResources;
        private int _waitTime;

        public AppReconnectMaintenancePopup(ContainerNode node,
            IHierarchicContentManager contentManager,
            CountDownTimer countDownTimer,
            ICommonTextResources commonTextResources) : base(node, contentManager)
        {
            _countDownTimer = countDownTimer;
            _commonTextResources = commonTextResources;
            // The reconnect button is passed to HandleCloseButton, so it is the control that
            // closes this popup; the CloseBtn node itself is hidden in OnInitialize.
            HandleCloseButton(_reconnectButton);
        }

        /// <summary>
        /// The wait time is read in OnInitialize, so it must be set before the popup is
        /// initialized; if it is left unset it is 0 and the counter starts at 00:00.
        /// </summary>
        public AppReconnectMaintenancePopup WithWaitTime(int waitTime)
        {
            _waitTime = waitTime;

            return this;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _closeBtn.Hidden = true;
            _reconnectButton.Disabled = true;
            ReconnectButton_Dis();
            ScaleAndCenter(_informTxt, 0.95f);
            _informTxt.TextLineRenderer.Text = _commonTextResources.MaintenanceDuringMovingBetweenDataCenters;
            // Integer division turns milliseconds into whole seconds and drops the remainder:
            // 90500 gives 90 seconds, shown as 01:30.
            SetCounterText(new TimeSpan(0, 0, _waitTime/1000));
            _countDownTimer.ResetAndStart(_waitTime);
            Subscribe();
        }

        protected override void OnDeinitialize()
        {
            UnSubscribe();
            // The timer is injected, but this popup disposes it, so the same instance cannot be
            // started again after deinitialization.
            _countDownTimer.Dispose();
            base.OnDeinitialize();
        }

        protected override void OnBackButton()
        {
            // The reconnect button is enabled only in OnTimerExpired, so back presses are ignored
            // until the countdown ends.
            if (_reconnectButton.Disabled == false) base.OnBackButton();
        }

        private void Subscribe()
        {
            _countDownTimer.Tick += OnTimerTicked;
            _countDownTimer.Expire += OnTimerExpired;
        }

        private void UnSubscribe()
        {
            _countDownTimer.Stop();
            _countDownTimer.Tick -= OnTimerTicked;
            _countDownTimer.Expire -= OnTimerExpired;
        }

        private void OnTimerTicked(TimeSpan tick)
        {
            SetCounterText(tick);
        }

        private void OnTimerExpired()
        {
            SetCounterText(new TimeSpan(0, 0, 0));
            _reconnectButton.Disabled = false;
            ReconnectButton_Up();
        }

        private void SetCounterText(TimeSpan timeSpan)
        {
            // The mm format shows only the minutes component, so spans of an hour or more lose
            // their hours: 3700 seconds prints as 01:40.
            _countTxt.TextLineRenderer.Text = timeSpan.ToString(@"mm\:ss");
        }

        private static void ScaleAndCenter(BitmapTextNode node, float scale)
        {
            node.TransformModel.ScaleX = scale;
            node.TransformModel.ScaleY = scale;

            // Moves the node right by half the width removed by scaling: a text 400 wide at scale
            // 0.95 moves 10 units.
            node.TransformModel.PositionX += node.TextRenderer.Size.Width * (1 - scale) / 2;
        }

        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }

        public void ReconnectButton_NoSoundHover()
        {
            _reconnectButton.PostStateMachineEvent("noSoundHover");
        }

        public void ReconnectButton_YesSoundHover()
        {
            _reconnectButton.PostStateMachineEvent("yesSoundHover");
        }

        public void ReconnectButton_Up()
        {
            _reconnectButton.PostStateMachineEvent("up");
        }

        public void ReconnectButton_Dis()
        {
            _reconnectButton.PostStateMachineEvent("dis");
        }

        public ButtonNode _closeBtn;
        public ButtonNode _reconnectButton;
        public BitmapTextNode _informTxt;
        public BitmapTextNode _countTxt;
        public BitmapTextNode _btnName;

        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _reconnectButton = _sceneObject.FindById<ButtonNode>("ReconnectButton");
            _informTxt = _sceneObject.FindById<BitmapTextNode>("InformTxt");
            _countTxt = _sceneObject.FindById<BitmapTextNode>("CountTxt");
            // This label is looked up inside the reconnect button rather than in the scene object.
            _btnName = _reconnectButton.FindById<BitmapTextNode>("BtnName");

            base.InitializeComponents();
        }
    }
}
