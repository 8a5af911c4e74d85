/*
 * Level-up in-game notification view. The concrete class binds named scene nodes and turns the
 * abstract hooks into state-machine events, while the abstract base drives the behaviour. A caller
 * fills the view with WithInfo, SetBalanceUpdater, SetPromotionData and, optionally,
 * ApplyTotalRewardsSocialView, then awaits Show. That task completes when the container raises
 * AnimationFinished or when the view is disposed. During the animation, the container's
 * StartCoinsAnimation event publishes a coins fly animation from the coin icon and starts the
 * balance update, and later orientation changes republish the icon position. The share button and
 * the close touch only change the result or hide the container; neither completes the task itself.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using SYDENOR.Common.Utils;
using BRITEVEX.CoinsFlyAnimation.Api.Settings;
using BRITEVEX.InGameNotifications.API.Contracts.View;
using BRITEVEX.LevelUp.API.Model;
using BRITEVEX.TextResources;
using BRITEVEX.Trs.API.Contracts.UI;
using BRITEVEX.Trs.API.Model.Loyalty;
using EventBus;

namespace BRITEVEX.LevelUp.View
{
    /// <summary>
    /// Names the scene resource this view is built from, with the ScreenConstructor.SharedCM
    /// option.
    /// </summary>
    [SceneResource("Notification/LevelUp/screenNode.sceneLevelUpNotification@.object", ScreenConstructor.SharedCM)]
    public class LevelUpNotification : LevelUpNotificationBase
    {
        /// <summary>
        /// Scene node handles filled by InitializeComponents and null until it runs; the abstract
        /// base reaches the ones it needs through the overriding properties below.
        /// </summary>
        public ControlNode _levelUpNotification;
        public ControlNode _levelUpContainer;
        public WidgetNode _bgContainer;
        public ContainerNode _contentContainer;
        public ButtonNode _btnShareIt;
        public ContainerNode _content1;
        public BitmapTextNode _txt_shareIt;
        public BitmapTextNode _txt_shared;
        public ControlNode _trsContainer;
        public BitmapTextNode _txtReward;
        public BitmapTextNode _txt_reward;
        public BitmapTextNode _txtLevel;
        public ControlNode _promoBadge;
        public ContainerNode _coinIcon;
        public ControlNode _trsStatus;
        public BitmapTextNode _txt_statusPoints;
        public BitmapTextNode _txtStatusPoints;
        public BitmapTextNode _txt_now;
        public BitmapTextNode _txtPromo;

        public LevelUpNotification(ContainerNode rootNode, IHierarchicContentManager contentManager, IRewardsCustomizer rewardsCustomizer, ISceneBehaviorProcessor sceneBehaviorProcessor, ScreenManager screenManager, IEventBusPublisher eventBusPublisher)
            : base(
                rootNode,
                contentManager,
                rewardsCustomizer,
                sceneBehaviorProcessor,
                screenManager,
                eventBusPublisher) { }

        protected override ButtonNode BtnShareIt
        {
            get { return _btnShareIt; }
        }

        protected override ControlNode LevelUpContainer
        {
            get { return _levelUpContainer; }
        }

        protected override ContainerNode CoinIcon
        {
            get { return _coinIcon; }
        }

        protected override BitmapTextNode TxtReward
        {
            get { return _txtReward; }
        }

        protected override BitmapTextNode TxtLevel
        {
            get { return _txtLevel; }
        }

        protected override ControlNode TrsStatus
        {
            get { return _trsStatus; }
        }

        protected override BitmapTextNode TxtStatusPoints
        {
            get { return _txtStatusPoints; }
        }

        protected override BitmapTextNode TxtPromo
        {
            get { return _txtPromo; }
        }

        /// <summary>
        /// The background widget doubles as the close target: the base subscribes to its TouchEvent
        /// to hide the notification.
        /// </summary>
        protected override WidgetNode CloseButton
        {
            get { return _bgContainer; }
        }

        /// <summary>
        /// Each hook below maps a base-class action onto the matching event-posting method of this
        /// scene, so the visual result lives in the node's state machine rather than in code.
        /// </summary>
        protected override void DisableButtonShareIt()
        {
            BtnShareIt_Disable();
        }

        protected override void ShowTrsContainer()
        {
            TrsContainer_TrsContainerShow();
        }

        protected override void ShowPromoBadge()
        {
            PromoBadge_PromoBadgeShow();
        }

        protected override void ChangeBgContainerToPromo()
        {
            BgContainer_BgPromo();
        }

        protected override void ShowAnimation()
        {
            LevelUpContainer_Show();
        }

        protected override void HideNotification()
        {
            LevelUpContainer_Hide();
        }

        /// <summary>
        /// Event-posting helpers, one per state-machine event; each string must match an event name
        /// defined on that node's state machine.
        /// </summary>
        public void LevelUpNotification_0()
        {
            _levelUpNotification.PostStateMachineEvent("0");
        }

        public void LevelUpContainer_Empty()
        {
            _levelUpContainer.PostStateMachineEvent("empty");
        }

        public void LevelUpContainer_Show()
        {
            _levelUpContainer.PostStateMachineEvent("show");
        }

        public void LevelUpContainer_Hide()
        {
            _levelUpContainer.PostStateMachineEvent("hide");
        }

        public void BgContainer_BgRegular()
        {
            _bgContainer.PostStateMachineEvent("BgRegular");
        }

        public void BgContainer_BgPromo()
        {
            _bgContainer.PostStateMachineEvent("BgPromo");
        }

        public void TrsContainer_TrsContainerHide()
        {
            _trsContainer.PostStateMachineEvent("TrsContainerHide");
        }

        public void TrsContainer_TrsContainerShow()
        {
            _trsContainer.PostStateMachineEvent("TrsContainerShow");
        }

        /// <summary>
        /// One event per status tier on TrsStatus.
        /// </summary>
        public void TrsStatus_ShowDefault()
        {
            _trsStatus.PostStateMachineEvent("ShowDefault");
        }

        public void TrsStatus_ShowBronze()
        {
            _trsStatus.PostStateMachineEvent("ShowBronze");
        }

        public void TrsStatus_ShowSilver()
        {
            _trsStatus.PostStateMachineEvent("ShowSilver");
        }

        public void TrsStatus_ShowGold()
        {
            _trsStatus.PostStateMachineEvent("ShowGold");
        }

        public void TrsStatus_ShowPlatinum()
        {
            _trsStatus.PostStateMachineEvent("ShowPlatinum");
        }

        public void TrsStatus_ShowDiamond()
        {
            _trsStatus.PostStateMachineEvent("ShowDiamond");
        }

        public void TrsStatus_ShowRoyalDiamond()
        {
            _trsStatus.PostStateMachineEvent("ShowRoyalDiamond");
        }

        public void TrsStatus_ShowBlackDiamond()
        {
            _trsStatus.PostStateMachineEvent("ShowBlackDiamond");
        }

        public void PromoBadge_PromoBadgeHide()
        {
            _promoBadge.PostStateMachineEvent("PromoBadgeHide");
        }

        public void PromoBadge_PromoBadgeShow()
        {
            _promoBadge.PostStateMachineEvent("PromoBadgeShow");
        }

        public void BtnShareIt_NoSoundHover()
        {
            _btnShareIt.PostStateMachineEvent("noSoundHover");
        }

        public void BtnShareIt_YesSoundHover()
        {
            _btnShareIt.PostStateMachineEvent("yesSoundHover");
        }

        public void BtnShareIt_Up()
        {
            _btnShareIt.PostStateMachineEvent("up");
        }

        public void BtnShareIt_Disable()
        {
            _btnShareIt.PostStateMachineEvent("disable");
        }

        /// <summary>
        /// Looks nodes up by id from the scene root downward. Each lookup searches inside a node
        /// found by an earlier line, so a line cannot move above the one that finds its parent, or
        /// that parent is still null. base.InitializeComponents runs last, after every field is
        /// set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _levelUpNotification = _sceneObject.FindById<ControlNode>("LevelUpNotification");
            _levelUpContainer = _levelUpNotification.FindById<ControlNode>("LevelUpContainer");
            _bgContainer = _levelUpContainer.FindById<WidgetNode>("BgContainer");
            _contentContainer = _levelUpContainer.FindById<ContainerNode>("ContentContainer");
            _btnShareIt = _levelUpContainer.FindById<ButtonNode>("BtnShareIt");
            _content1 = _contentContainer.FindById<ContainerNode>("Content1");
            _txt_shareIt = _btnShareIt.FindById<BitmapTextNode>("txt_shareIt");
            _txt_shared = _btnShareIt.FindById<BitmapTextNode>("txt_shared");
            _trsContainer = _content1.FindById<ControlNode>("TrsContainer");
            _txtReward = _content1.FindById<BitmapTextNode>("txtReward");
            _txt_reward = _content1.FindById<BitmapTextNode>("txt_reward");
            _txtLevel = _content1.FindById<BitmapTextNode>("txtLevel");
            _promoBadge = _content1.FindById<ControlNode>("PromoBadge");
            _coinIcon = _content1.FindById<ContainerNode>("CoinIcon");
            _trsStatus = _trsContainer.FindById<ControlNode>("TrsStatus");
            _txt_statusPoints = _trsContainer.FindById<BitmapTextNode>("txt_statusPoints");
            _txtStatusPoints = _trsContainer.FindById<BitmapTextNode>("TxtStatusPoints");
            _txt_now = _promoBadge.FindById<BitmapTextNode>("txt_now");
            _txtPromo = _promoBadge.FindById<BitmapTextNode>("txtPromo");
            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Behaviour shared by level-up notification views: subclasses supply scene nodes and visual
    /// hooks, and this class wires events, tracks the result reported to the notifications queue
    /// and completes the Show task.
    /// </summary>
    public abstract class LevelUpNotificationBase : UIControlV3, IInGameNotificationView, IDisposable
    {
        /// <summary>
        /// Completed with the current _notificationResult by either the AnimationFinished filter or
        /// Dispose; TrySetResult turns the later of the two into a no-op.
        /// </summary>
        private readonly TaskCompletionSource<InGameNotifications.API.Model.InGameNotificationResult> _completeTaskSource =
            new TaskCompletionSource<InGameNotifications.API.Model.InGameNotificationResult>();
        /// <summary>
        /// Starts as an empty info so ApplyTotalRewardsSocialView has something to read if WithInfo
        /// was never called; WithInfo replaces it.
        /// </summary>
        private LevelUpPopupInfo _info = new LevelUpPopupInfo();
        private readonly IRewardsCustomizer _rewardsCustomizer;
        private readonly ScreenManager _screenManager;
        private readonly EventBus.IEventBusPublisher _eventBusPublisher;
        private readonly EventFilterByEventName _startCoinsAnimationEventFilter;
        /// <summary>
        /// Result handed back by Show's task: set to Shown by Show, and overwritten with
        /// ButtonClicked if the share button is pressed before the task completes.
        /// </summary>
        private InGameNotifications.API.Model.InGameNotificationResult _notificationResult;
        /// <summary>
        /// Set by SetBalanceUpdater and invoked by StartCoinsAnimation, so it must be set before
        /// the container raises that event.
        /// </summary>
        private Action<int> _updateUserInfoAction;

        /// <summary>
        /// The constructor reads BtnShareIt, LevelUpContainer and CloseButton, so the fields behind
        /// them must already be assigned when this body runs; in LevelUpNotification they are
        /// assigned in InitializeComponents.
        /// </summary>
        protected LevelUpNotificationBase(ContainerNode rootNode, IHierarchicContentManager contentManager, IRewardsCustomizer rewardsCustomizer, ISceneBehaviorProcessor sceneBehaviorProcessor, ScreenManager screenManager, EventBus.IEventBusPublisher eventBusPublisher) : base(rootNode, contentManager)
        {
            _rewardsCustomizer = rewardsCustomizer;
            _screenManager = screenManager;
            _eventBusPublisher = eventBusPublisher;
            BtnShareIt.Clicked += OnActionButtonClicked;

            // Attaches the orientation behaviour, hands it to this control through AddOwnership,
            // and only then activates it.
            var behavior = sceneBehaviorProcessor.AttachBehavior<ChangeOrientationStateBehavior>(this);
            AddOwnership(behavior);
            behavior.Activate();

            // The filter instance is kept in a field so that StartCoinsAnimation and Dispose can
            // remove exactly this filter.
            _startCoinsAnimationEventFilter = new EventFilterByEventName("StartCoinsAnimation", StartCoinsAnimation);
            LevelUpContainer.EventFilters.Add(_startCoinsAnimationEventFilter);
            // AnimationFinished completes the Show task with whatever result is current at that
            // moment, for example ButtonClicked if the share button was pressed during the
            // animation.
            LevelUpContainer.EventFilters.Add(new EventFilterByEventName("AnimationFinished", () =>
            {
                _completeTaskSource.TrySetResult(_notificationResult);
            }));

            CloseButton.TouchEvent += CloseNotification;
        }

        /// <summary>
        /// Runs once, because it removes its own filter first and so ignores a second
        /// StartCoinsAnimation from the container. It then publishes fly settings taken from
        /// CoinIcon, passes the balance animation duration from a fresh
        /// BalanceIndicationConfiguration to the balance updater, and starts following orientation
        /// changes so the start point can be republished.
        /// </summary>
        private void StartCoinsAnimation()
        {
            LevelUpContainer.EventFilters.Remove(_startCoinsAnimationEventFilter);
            _eventBusPublisher.Publish("SM.Arena:Coins", "StartCoinsAnimation",  CoinsFlyAnimationSettingsFactory.DefaultFromNode(CoinIcon));
            _updateUserInfoAction(new CommonViews.BalanceAnimation.BalanceIndicationConfiguration().BalanceAnimDuration);
            _screenManager.OrientationChanged += UpdateCoinsAnimationStartPosition;
        }

        /// <summary>
        /// Defers the read by one frame through ExecuteOnNextFrame, then publishes CoinIcon's world
        /// position at that time on the same topic as the start event.
        /// </summary>
        private void UpdateCoinsAnimationStartPosition(GameOrientation orientation)
        {
            CoinIcon.Game.ExecuteOnNextFrame(() => {_eventBusPublisher.Publish("SM.Arena:Coins", "UpdateCoinsAnimationStartPosition", CoinIcon.TransformModel.WorldTransform.Position);});
        }

        /// <summary>
        /// Acts only on a TouchEvent; other AbstractTouchEvent kinds pass through unaccepted. The
        /// handler detaches itself before hiding, so later touches do nothing, and Accept marks
        /// this touch as consumed.
        /// </summary>
        private void CloseNotification(Evtero.Scene.V3.Widgets.WidgetNode widgetNode, Evtero.Events.AbstractTouchEvent abstractTouchEvent)
        {
            var touchEvent = abstractTouchEvent as Evtero.Events.TouchEvent;

            if (touchEvent != null)
            {
                CloseButton.TouchEvent -= CloseNotification;
                HideNotification();
                touchEvent.Accept();
            }
        }

        /// <summary>
        /// Scene nodes supplied by the subclass; the constructor reads BtnShareIt, LevelUpContainer
        /// and CloseButton, and the later methods read the rest.
        /// </summary>
        protected abstract ButtonNode BtnShareIt { get; }

        protected abstract ControlNode LevelUpContainer { get; }

        protected abstract ContainerNode CoinIcon { get; }

        protected abstract BitmapTextNode TxtReward { get; }

        protected abstract BitmapTextNode TxtLevel { get; }

        protected abstract ControlNode TrsStatus { get; }

        protected abstract BitmapTextNode TxtStatusPoints { get; }

        protected abstract BitmapTextNode TxtPromo { get; }

        protected abstract WidgetNode CloseButton { get; }

        /// <summary>
        /// Visual hooks implemented by the subclass: ShowAnimation starts the sequence, and
        /// HideNotification runs on a close touch.
        /// </summary>
        protected abstract void DisableButtonShareIt();

        protected abstract void ShowTrsContainer();

        protected abstract void ShowPromoBadge();

        protected abstract void ChangeBgContainerToPromo();

        protected abstract void ShowAnimation();

        protected abstract void HideNotification();

        public AbstractNode Node => this;

        /// <summary>
        /// Resets the result to Shown, starts the animation and returns the single shared task.
        /// That task completes only on AnimationFinished or Dispose, so repeated calls return the
        /// same task.
        /// </summary>
        public Task<InGameNotifications.API.Model.InGameNotificationResult> Show()
        {

            _notificationResult =InGameNotifications.API.Model.InGameNotificationResult.Shown;
            ShowAnimation();

            return _completeTaskSource.Task;
        }

        /// <summary>
        /// Disables the share button and records ButtonClicked; the notification stays open, and
        /// the task still waits for AnimationFinished.
        /// </summary>
        private void OnActionButtonClicked()
        {
            DisableButtonShareIt();
            _notificationResult = InGameNotifications.API.Model.InGameNotificationResult.ButtonClicked;
        }

        /// <summary>
        /// Stores info for ApplyTotalRewardsSocialView and fills the reward and level texts; the
        /// level number is inserted into the upper-cased LevelWithSpace format string.
        /// </summary>
        public virtual void WithInfo(LevelUpPopupInfo info)
        {
            _info = info;
            TxtReward.TextLineRenderer.Text = info.CoinsGift.ToShorthandStringWithFractional(4, 3);
            TxtLevel.TextLineRenderer.Text = string.Format(AppResources.LevelWithSpace.ToUpper(), info.Level.ToCommaSeparatedString());
        }

        /// <summary>
        /// Reveals the status container, lets the rewards customizer style TrsStatus for the given
        /// status, and writes TrsPoints from the info stored by WithInfo, so WithInfo must come
        /// first for real points to show.
        /// </summary>
        public void ApplyTotalRewardsSocialView(LoyaltyStatus loyaltyServiceSocialStatus)
        {
            ShowTrsContainer();

            _rewardsCustomizer.Customize(TrsStatus, loyaltyServiceSocialStatus);
            TxtStatusPoints.TextLineRenderer.Text = _info.TrsPoints.ToCommaSeparatedString();
        }

        /// <summary>
        /// Promotion visuals apply only when IsGolden, and then the golden background is always
        /// set. The badge additionally needs Multiplier - 1.0 not to count as insignificant at
        /// 0.01: a multiplier of 1.0 gives 0 and shows no badge, while 2.0 gives 1.0 and shows a
        /// badge with 2.0 written into the multiplier format.
        /// </summary>
        public void SetPromotionData(LevelUpPromotionData levelUpPromotionData)
        {
            if (levelUpPromotionData.IsGolden)
            {
                ChangeBgContainerToPromo();

                if (!(levelUpPromotionData.Multiplier - 1.0).IsInsignificant(0.01))
                {
                    ShowPromoBadge();
                    TxtPromo.TextLineRenderer.Text = string.Format(AppResources.Popups_sceneLevelUpPopup_MultiplierFormat, levelUpPromotionData.Multiplier.ToCommaSeparatedStringWithFractional());
                }
            }
        }

        public void SetBalanceUpdater(Action<int> updateUserInfo)
        {
            _updateUserInfoAction = updateUserInfo;
        }

        /// <summary>
        /// Undoes the subscriptions made in the constructor and StartCoinsAnimation, and completes
        /// the Show task so an awaiting caller is released even if AnimationFinished never arrived.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseButton.TouchEvent -= CloseNotification;
                _completeTaskSource.TrySetResult(_notificationResult);
                BtnShareIt.Clicked -= OnActionButtonClicked;
                LevelUpContainer.EventFilters.Remove(_startCoinsAnimationEventFilter);
                _screenManager.OrientationChanged -= UpdateCoinsAnimationStartPosition;
            }

            base.Dispose(disposing);
        }
    }
}
