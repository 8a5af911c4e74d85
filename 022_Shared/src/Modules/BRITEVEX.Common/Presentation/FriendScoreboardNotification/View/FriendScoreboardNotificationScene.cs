/*
 * Scene-backed toast widget that shows either a friend-passing brag prompt or a top-win share
 * prompt, animates it, and reports clicks and completion through events. The progress bar value
 * drives the toast: it fades in from 0 to 0.5, holds, then fades out from 0.5 to 1. All timing
 * runs through one ActionActivator, whose current SeriesAction is the regular show sequence, a
 * hide-after-click sequence or a forced hide. When any of these finishes, the scene hides itself
 * and raises NotificationShown. Buttons and content nodes change state through named events sent
 * to their state machines.
 */
using System;
using ContentSystem.Scenes;
using Core;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Events;
using Evtero.Ext.Actions;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.FriendScoreboard.Notification.UI
{
    [SceneResource(ScenePath, ScreenConstructor.WithDependencies, SceneVersion.V4)]
    public class FriendScoreboardNotificationScene : UIControlV3
    {
        private const string ScenePath = "Panels/BottomFriends/Notification/sceneNotification.object";

        /// <summary>
        /// All durations are given to the interval actions in the same units; the regular sequence
        /// totals 1000 + 5000 + 1000 = 7000 of them, plus its instant steps.
        /// </summary>
        private const int FadeInDuration = 1000;
        private const int ShowingDuration = 5000;
        private const int ShowingAfterClickDuration = 4000;
        private const int FadeOutDuration = 1000;
        /// <summary>
        /// Fade-in covers progress 0 to 0.5 and fade-out covers 0.5 to 1, so a fully shown toast
        /// sits at 0.5.
        /// </summary>
        private const float FadeInStartValue = 0;
        private const float FadeInStopValue = 0.5f;
        private const float FadeOutStartValue = 0.5f;
        private const float FadeOutStopValue = 1;
        /// <summary>
        /// Progress covered per duration unit during a forced hide. Going from 0.5 to 1 takes 0.5 /
        /// 0.005 = 100 units, a tenth of FadeOutDuration.
        /// </summary>
        private const float FadeOutForceSpeed = 0.005f;

        private readonly UserAvatarImageNode _avatarImageNode;
        /// <summary>
        /// A single activator is shared by every animation; assigning a new Action replaces the
        /// current sequence.
        /// </summary>
        private readonly ActionActivator _actionActivator;

        public ProgressBarNode _notificationProgress;
        public ControlNode _notificationMode;
        public ContainerNode _photoPh;
        public ControlNode _notificationParticles;
        public MultilineBitmapTextNode _titleTxt_1_0;
        public ButtonNode _shareBtn;
        public ControlNode _bragContent;
        public ButtonNode _bragBtn;
        public MultilineTtfTextNode _labelTxt;

        public event Action BragClicked = delegate { };
        public event Action ShareClicked = delegate { };

        public event Action NotificationShown = delegate { };

        public FriendScoreboardNotificationScene(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager, WebImageLoader webImageLoader)
            : base(rootSceneObject, contentManager)
        {
            // The node fields are used below, so InitializeComponents must already have filled
            // them when this body runs.
            _actionActivator = new ActionActivator(FramePulse);

            _avatarImageNode = new UserAvatarImageNode(rootSceneObject.Game, webImageLoader);
            _photoPh.AddChild(_avatarImageNode);

            // The lambdas read the events at click time, so handlers added to BragClicked or
            // ShareClicked later are still called.
            _bragBtn.Clicked += () => BragClicked();
            _shareBtn.Clicked += () => ShareClicked();

            // The scene starts hidden until a Show call starts an animation.
            Hide();
        }

        public void ShowFriendPassing(string userName, UserAvatarModel model)
        {
            BragBtn_Up();
            NotificationMode_ShowBrag();
            _avatarImageNode.AvatarModel = model;
            // The localized text is a format string that receives the friend's name.
            _labelTxt.TextBlockRenderer.Text = string.Format(AppResources.FriendScoreboard_Notification_YouHaveJustBeat, userName);
            StartAnimationInternal(_bragBtn, false);
        }

        public void HideAfterClickFriendPassing()
        {
            HideAfterClick(_bragBtn);
        }

        public void HideForceFriendPassing()
        {
            HideForce(_bragBtn);
        }

        /// <summary>
        /// Disabling the button blocks repeat brag clicks while the confirmation shows; the
        /// hide-after-click sequence re-enables it after its delay.
        /// </summary>
        public void ShowBragConfirmed()
        {
            BragBtn_Confirmed();
            _bragBtn.Disabled = true;
            _labelTxt.TextBlockRenderer.Text = AppResources.FriendScoreboard_Notification_BragConfirmation;
        }

        public void ShowTopWin(UserAvatarModel model)
        {
            ShareBtn_Up();
            NotificationMode_ShowFacebookShare();
            _avatarImageNode.AvatarModel = model;
            StartAnimationInternal(_shareBtn, true);
        }

        public void HideAfterClickTopWin()
        {
            HideAfterClick(_shareBtn);
        }

        public void HideForceTopWin()
        {
            HideForce(_shareBtn);
        }

        public void ShowShareConfirmed()
        {
            ShareBtn_Confirmed();
            _shareBtn.Disabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Before the first Show the activator has no action, so stopping is skipped rather
            // than reading a null Action.
            if (disposing && _actionActivator.Action != null)
            {
                StopAnimation();
            }
            base.Dispose(disposing);
        }

        private void StartAnimationInternal(ButtonNode button, bool withFirework)
        {
            _actionActivator.Action = BuildRegularAnimation(button, withFirework);
            StartAnimation();
        }

        private void StartAnimation()
        {
            // The scene is made visible before the sequence starts. Done is subscribed per
            // sequence so StopAnimation can detach it from that same action.
            Show();
            _actionActivator.Action.Done += ActionOnDone;
            _actionActivator.Start();
        }

        private void StopAnimation()
        {
            Hide();
            _actionActivator.Action.Done -= ActionOnDone;
            _actionActivator.Stop();
        }

        /// <summary>
        /// This runs at the end of every sequence, including hide-after-click and forced hide, so
        /// NotificationShown is raised after the toast has been hidden.
        /// </summary>
        private void ActionOnDone()
        {
            StopAnimation();
            NotificationShown();
        }

        private void HideAfterClick(ButtonNode button)
        {
            // Stopping hides the scene and detaches the current sequence; the new sequence then
            // makes it visible again and holds before fading out.
            StopAnimation();
            _actionActivator.Action = BuildHideAfterClickAnimation(button);
            StartAnimation();
        }

        private void HideForce(ButtonNode button)
        {
            // The forced fade starts from the current progress, so a toast cut short mid fade-in
            // leaves without first jumping to 0.5.
            StopAnimation();
            _actionActivator.Action = BuildHideForceAnimation(button);
            StartAnimation();
        }

        private void Hide()
        {
            Hidden = true;
        }

        private void Show()
        {
            Hidden = false;
        }

        private AbstractAction BuildRegularAnimation(ButtonNode button, bool withFirework)
        {
            var fadeInAction = new AnimateProgressBarValueAction(_notificationProgress, FadeInStartValue, FadeInStopValue, FadeInDuration);
            var fadeOutAction = new AnimateProgressBarValueAction(_notificationProgress, FadeOutStartValue, FadeOutStopValue, FadeOutDuration);
            var delayAction = new EmptyIntervalAction(ShowingDuration);
            // The button is locked during the fades and unlocked only for the visible hold;
            // releaseAction clears its checked state at the end.
            var unlockAction = new FuncIntervalAction(() => button.Disabled = false);
            var lockAction = new FuncIntervalAction(() => button.Disabled = true);
            var releaseAction = new FuncIntervalAction(() => button.Checked = false);

            // firework
            AbstractIntervalAction enableFireworkAction;
            if (withFirework)
            {
                enableFireworkAction = new FuncIntervalAction(NotificationParticles_Show);
            }
            else
            {
                enableFireworkAction = new EmptyIntervalAction(0);
            }
            // Order of steps: lock, fade 0 to 0.5 over 1000, unlock, optional fireworks (a
            // zero-length empty action when off), hold 5000, lock, fade 0.5 to 1 over 1000,
            // uncheck.
            return new SeriesAction(
                lockAction,
                fadeInAction,
                unlockAction,
                enableFireworkAction,
                delayAction,
                lockAction,
                fadeOutAction,
                releaseAction);
        }

        private AbstractAction BuildHideAfterClickAnimation(ButtonNode button)
        {
            var fadeOutAction = new AnimateProgressBarValueAction(_notificationProgress, FadeOutStartValue, FadeOutStopValue, FadeOutDuration);
            var delayAction = new EmptyIntervalAction(ShowingAfterClickDuration);
            var unlockAction = new FuncIntervalAction(() => button.Disabled = false);
            var releaseAction = new FuncIntervalAction(() => button.Checked = false);

            // Holds for 4000 while the button stays disabled by the confirmation, then re-enables
            // it, fades 0.5 to 1 over 1000 and unchecks it.
            return new SeriesAction(
                delayAction,
                unlockAction,
                fadeOutAction,
                releaseAction);
        }

        private AbstractAction BuildHideForceAnimation(ButtonNode button)
        {
            // The duration scales with the remaining distance. At progress 0.2 it is (1 - 0.2) /
            // 0.005 = 160; at progress 1 it would be 0, so Math.Max keeps it at least 1.
            var currentProgress = _notificationProgress.Numeric.Value;
            var fadeOutDuration = Math.Max((int)((FadeOutStopValue - currentProgress) / FadeOutForceSpeed), 1);
            var fadeOutAction = new AnimateProgressBarValueAction(_notificationProgress, currentProgress, FadeOutStopValue, fadeOutDuration);
            var releaseAction = new FuncIntervalAction(() => button.Checked = false);

            return new SeriesAction(
                fadeOutAction,
                releaseAction);
        }

        public void NotificationMode_ShowFacebookShare()
        {
            // Each helper sends one named event to a node's state machine, so the names must be
            // ones that state machine handles.
            _notificationMode.StateMachine.SendEvent(new ParamEvent<string>("showFacebookShare"));
        }

        public void NotificationMode_ShowBrag()
        {
            _notificationMode.StateMachine.SendEvent(new ParamEvent<string>("showBrag"));
        }

        public void NotificationParticles_Hide()
        {
            _notificationParticles.StateMachine.SendEvent(new ParamEvent<string>("hide"));
        }

        public void NotificationParticles_Show()
        {
            _notificationParticles.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        public void ShareBtn_NoSoundHover()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void ShareBtn_YesSoundHover()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void ShareBtn_Up()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void ShareBtn_Confirmed()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("confirmed"));
        }

        public void BragContent_ShowInitial()
        {
            _bragContent.StateMachine.SendEvent(new ParamEvent<string>("showInitial"));
        }

        public void BragContent_ShowBragPressed()
        {
            _bragContent.StateMachine.SendEvent(new ParamEvent<string>("showBragPressed"));
        }

        public void BragBtn_NoSoundHover()
        {
            _bragBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void BragBtn_YesSoundHover()
        {
            _bragBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void BragBtn_Up()
        {
            _bragBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BragBtn_Confirmed()
        {
            _bragBtn.StateMachine.SendEvent(new ParamEvent<string>("confirmed"));
        }

        #region Scene Initialization

        protected override void InitializeComponents()
        {
            // Ids are found along the scene hierarchy: the progress bar from the root, the mode
            // node inside it, most controls inside the mode node, and the label inside
            // bragContent. Moving a node in the scene asset therefore changes which parent must be
            // searched.
            _notificationProgress = _sceneObject.FindById<ProgressBarNode>("notificationProgress");
            _notificationMode = _notificationProgress.FindById< ControlNode>("notificationMode");
            _photoPh = _notificationMode.FindById< ContainerNode>("photoPh");
            _notificationParticles = _notificationMode.FindById< ControlNode>("notificationParticles");
            _titleTxt_1_0 = _notificationMode.FindById<MultilineBitmapTextNode>("TitleTxt_1_0");
            _shareBtn = _notificationMode.FindById< ButtonNode>("shareBtn");
            _bragContent = _notificationMode.FindById< ControlNode>("bragContent");
            _bragBtn = _notificationMode.FindById< ButtonNode>("bragBtn");
            _labelTxt = _bragContent.FindById< MultilineTtfTextNode>("labelTxt");

            base.InitializeComponents();
        }

        #endregion
    }
}
