/*
 * Drives the rewards icon in the bottom bar: a loyalty-status badge, a promotion badge, and a
 * tooltip panel that holds a share button. Clicks, hovers, share clicks and promo touches are
 * forwarded through events. Status and badge changes arrive through the interface methods and are
 * applied either by posting named events to node state machines or through the rewards customizer.
 * Tooltip lifetime is tied to a touch hook set by SetTouchHook. When the hook is canceled, or the
 * auto-hide timer elapses and cancels it, the tooltips hide. A hide that arrives while the share
 * button is held waits until that button's up event.
 */
#region Using Statements

using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Trs.API.Contracts.UI;
using BRITEVEX.Trs.API.Model;
using BRITEVEX.Trs.API.Model.Loyalty;
using SM.Version;
using NodeExtensions = Evtero.Ext.NodeExtensions;

#endregion

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views {
    [SceneResource("BottomBar/Icons/sceneRewardsIcon.object", ScreenConstructor.CustomConstructor)]
    public class TelraniaRewardsIconView : UIControlV3, ITelraniaRewardsPromotionsView {
        #region Variables

        private readonly IRewardsCustomizer _rewardsCustomizer;

        /// <summary>
        /// Created stopped. Only AddTouchHook starts it, and HideRewardsTooltips, its own Elapsed
        /// handler and Dispose stop it.
        /// </summary>
        private readonly GameTimer _autoHideTimer;

        private TouchHook _touchHook;

        /// <summary>
        /// True only after a hook has taken scene objects in AddTouchHook. While it is true, hover
        /// changes are not reported.
        /// </summary>
        private bool _isTouchHookAdded;

        /// <summary>
        /// _isButtonHold is true between a touch and its up event on the share button.
        /// _hideTooltipOnUpEvent records that a hide was requested and should be applied once the
        /// button is released.
        /// </summary>
        private bool _isButtonHold;
        private bool _hideTooltipOnUpEvent;

        #endregion

        #region Scene Elements

        public ButtonNode _iconBtn;

        public WidgetNode _rewardsPromo;

        public ControlNode _rewardsTooltipsContainer;

        public BitmapTextNode _txtRewards;

        public BitmapTextNode _txtRewardStatus;

        public MultilineBitmapTextNode _infoTxt;

        public MultilineBitmapTextNode _info2Txt;

        public BitmapTextNode _userTxt;

        public BitmapTextNode _hiWithoutUser;

        public BitmapTextNode _hiWithUser;

        public BitmapTextNode _titleTxt;

        public ButtonNode _shareItBtn;

        public ControlNode _iconBtnTrsStatus;

        public ControlNode _rewardsTooltipsContainerTrsStatus;

        public BitmapTextNode _txtShareIt;

        #endregion

        #region Fsm Events

        /// <summary>
        /// All events start with an empty delegate, so raising them needs no null check.
        /// </summary>
        public event Action TrsIconClicked = delegate { };
        public event Action<bool> TrsIconHovered = delegate { };

        public event Action ShareRewardsClicked = delegate { };

        public event Action PromoIndicationClicked = delegate { };

        #endregion

        /// <summary>
        /// The scene nodes must already be bound when the body runs, since every handler here is
        /// attached to a field set by InitializeComponents.
        /// </summary>
        public TelraniaRewardsIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, IRewardsCustomizer rewardsCustomizer) : base(rootNode, contentManager) {
            _rewardsCustomizer = rewardsCustomizer;

            _iconBtn.Clicked += () => TrsIconClicked();

            _iconBtn.EventOccured += (w, e) => e.FilterEvent<HoverEvent>(OnIconHover);

            _shareItBtn.TouchEvent += (w, e) => HandleShareTouchEvent(e);
            _shareItBtn.Clicked += ShareClickHandler;

            // Only TouchEvent instances on the promo badge raise PromoIndicationClicked, via
            // FilterEvent.
            _rewardsPromo.TouchEvent += (w, e) => e.FilterEvent<TouchEvent>(PromoIndicationClicked);

            // Stopped right after creation so it does not count down until AddTouchHook starts it.
            _autoHideTimer = new GameTimer(20000, GameTimer.TimerMode.TimeLeft);
            _autoHideTimer.Stop();
            _autoHideTimer.Elapsed += AutoHideTimerElapsed;
        }

        /// <summary>
        /// The status is applied in two places. The customizer styles the icon's status node, and
        /// the status's ToString() text is posted as an event to the tooltip status node, so that
        /// text must match that state machine's event names, such as Bronze or Gold posted below.
        /// </summary>
        public void SetTotalRewardsStatusView(LoyaltyStatus socialStatus, string userName) {
            _rewardsCustomizer.Customize(_iconBtnTrsStatus, socialStatus);
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent(socialStatus.ToString());
            _userTxt.TextLineRenderer.Text = string.Empty;
        }

        /// <summary>
        /// Passes the same ShowMaintenance name that IconBtnTrsStatus_ShowMaintenance posts, but
        /// routed through the customizer.
        /// </summary>
        public void SetTotalRewardsInactiveView() {
            _rewardsCustomizer.Customize(_iconBtnTrsStatus, "ShowMaintenance");
        }

        /// <summary>
        /// Hover changes are dropped while a touch hook has taken scene objects.
        /// OnTouchHookCanceled clears the flag, so reporting resumes after that.
        /// </summary>
        private void OnIconHover(HoverEvent e) {
            if (!_isTouchHookAdded) {
               TrsIconHovered(e.Hover);
            }
        }

        #region ITelraniaRewardsPromotionsView Members

        public void ShowStatusBoostBadge() {
            RewardsPromo_StatusBoostShow();
        }

        public void ShowDoubleSpBadge() {
            RewardsPromo_DoubleSpShow();
        }

        public void HideBadge() {
            RewardsPromo_Hide();
        }

        /// <summary>
        /// Replacing a hook cancels the previous one and detaches its Canceled handler before the
        /// new one is attached. Passing null throws NullReferenceException at the subscription.
        /// </summary>
        public void SetTouchHook(TouchHook touchHook) {
            if (_touchHook != null) {
                _touchHook.Cancel();
                _touchHook.Canceled -= OnTouchHookCanceled;
            }

            _touchHook = touchHook;
            _touchHook.Canceled += OnTouchHookCanceled;
        }

        /// <summary>
        /// Example: the user presses the share button, so _isButtonHold is true, and then the hook
        /// is canceled. This call sets _hideTooltipOnUpEvent and stops the timer but leaves the
        /// tooltips up. The following UpEvent in HandleShareTouchEvent calls here again with the
        /// hold cleared, and this time the tooltips hide.
        /// </summary>
        private void HideRewardsTooltips() {
            _hideTooltipOnUpEvent = true;
            _autoHideTimer.Stop();

            if (!_isButtonHold) {
                RewardsTooltipsContainer_Hide();
            }
        }

        /// <summary>
        /// Without a hook, the scene objects are not registered and _isTouchHookAdded stays false.
        /// The pending-hide flag is still reset and the timer still starts, so AutoHideTimerElapsed
        /// can still fire later.
        /// </summary>
        private void AddTouchHook(params AbstractNode[] sceneObjects) {
            if (_touchHook != null) {
                _touchHook.AddCumulative(sceneObjects);
                _isTouchHookAdded = true;
            }

            _hideTooltipOnUpEvent = false;
            _autoHideTimer.Start();
        }

        /// <summary>
        /// Clears the hover suppression first, then runs the normal hide path with its share-button
        /// hold check.
        /// </summary>
        private void OnTouchHookCanceled() {
            _isTouchHookAdded = false;
            HideRewardsTooltips();
        }

        /// <summary>
        /// Only TouchEvent and UpEvent are accepted; other touch events are left unaccepted. The up
        /// branch clears the hold before checking the pending-hide flag, so the deferred hide can
        /// go ahead.
        /// </summary>
        private void HandleShareTouchEvent(AbstractTouchEvent e) {
            if (e is TouchEvent) {
                _isButtonHold = true;
                e.Accept();
            }
            else if (e is UpEvent) {
                _isButtonHold = false;
                if (_hideTooltipOnUpEvent) {
                    HideRewardsTooltips();
                }
                e.Accept();
            }
        }

        /// <summary>
        /// Clears the hold, raises ShareRewardsClicked, then cancels the hook if one is set. With
        /// no hook set, only the first two steps happen.
        /// </summary>
        private void ShareClickHandler() {
            _isButtonHold = false;
            ShareRewardsClicked();
            _touchHook?.Cancel();
        }

        /// <summary>
        /// The timer is stopped here as well as in HideRewardsTooltips, so it stops even when no
        /// hook is set to cancel.
        /// </summary>
        private void AutoHideTimerElapsed() {
            _touchHook?.Cancel();
            _autoHideTimer.Stop();
        }

        /// <summary>
        /// Only when disposing is true, detaches the timer and share-click handlers, unhooks the
        /// current touch hook's Canceled handler, and removes the hook. The base class is disposed
        /// in either case.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                _autoHideTimer.Elapsed -= AutoHideTimerElapsed;
                _autoHideTimer.Stop();

                _shareItBtn.Clicked -= ShareClickHandler;
                if (_touchHook != null) {
                    _touchHook.Canceled -= OnTouchHookCanceled;
                    _touchHook.Remove();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region View Methods

        /// <summary>
        /// Each method in this region posts one fixed event name to one node's state machine, so
        /// each name must be one that node's state machine accepts.
        /// </summary>
        public void IconBtn_Up() {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtnTrsStatus_ShowMaintenance() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowMaintenance");
        }

        public void IconBtnTrsStatus_ShowBronze() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowBronze");
        }

        public void IconBtnTrsStatus_ShowSilver() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowSilver");
        }

        public void IconBtnTrsStatus_ShowGold() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowGold");
        }

        public void IconBtnTrsStatus_ShowPlatinum() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowPlatinum");
        }

        public void IconBtnTrsStatus_ShowDiamond() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowDiamond");
        }

        public void IconBtnTrsStatus_ShowRoyalDiamond() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowRoyalDiamond");
        }

        public void IconBtnTrsStatus_ShowBlackDiamond() {
            _iconBtnTrsStatus.PostStateMachineEvent("ShowBlackDiamond");
        }

        public void RewardsPromo_Hide() {
            _rewardsPromo.PostStateMachineEvent("Hide");
        }

        public void RewardsPromo_DoubleSpShow() {
            _rewardsPromo.PostStateMachineEvent("DoubleSpShow");
        }

        public void RewardsPromo_StatusBoostShow() {
            _rewardsPromo.PostStateMachineEvent("StatusBoostShow");
        }

        public void RewardsTooltipsContainer_Hide() {
            _rewardsTooltipsContainer.PostStateMachineEvent("Hide");
        }

        public void RewardsTooltipsContainer_ExplanatoryWebShow() {
            _rewardsTooltipsContainer.PostStateMachineEvent("ExplanatoryWebShow");
        }

        public void RewardsTooltipsContainer_DoubleSpShow() {
            _rewardsTooltipsContainer.PostStateMachineEvent("DoubleSpShow");
        }

        public void RewardsTooltipsContainer_DoubleSpShareShow() {
            _rewardsTooltipsContainer.PostStateMachineEvent("DoubleSpShareShow");
        }

        public void RewardsTooltipsContainer_StatusBoostShow() {
            _rewardsTooltipsContainer.PostStateMachineEvent("StatusBoostShow");
        }

        public void RewardsTooltipsContainer_StatusBoostShareShow() {
            _rewardsTooltipsContainer.PostStateMachineEvent("StatusBoostShareShow");
        }

        public void RewardsTooltipsContainerTrsStatus_Bronze() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("Bronze");
        }

        public void RewardsTooltipsContainerTrsStatus_Silver() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("Silver");
        }

        public void RewardsTooltipsContainerTrsStatus_Gold() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("Gold");
        }

        public void RewardsTooltipsContainerTrsStatus_Platinum() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("Platinum");
        }

        public void RewardsTooltipsContainerTrsStatus_Diamond() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("Diamond");
        }

        public void RewardsTooltipsContainerTrsStatus_RoyalDiamond() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("RoyalDiamond");
        }

        public void RewardsTooltipsContainerTrsStatus_BlackDiamond() {
            _rewardsTooltipsContainerTrsStatus.PostStateMachineEvent("BlackDiamond");
        }

        public void ShareItBtn_Up() {
            _shareItBtn.PostStateMachineEvent("up");
        }

        /// <summary>
        /// TrsStatus appears twice, once under IconBtn and once under RewardsTooltipsContainer.
        /// Searching from each parent keeps the two nodes apart, so the parents must be found
        /// first.
        /// </summary>
        protected override void InitializeComponents() {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _rewardsPromo = _sceneObject.FindById<WidgetNode>("RewardsPromo");
            _rewardsTooltipsContainer = _sceneObject.FindById<ControlNode>("RewardsTooltipsContainer");
            _txtRewards = _iconBtn.FindById<BitmapTextNode>("txtRewards");
            _txtRewardStatus = _rewardsTooltipsContainer.FindById<BitmapTextNode>("txtRewardStatus");
            _infoTxt = _rewardsTooltipsContainer.FindById<MultilineBitmapTextNode>("InfoTxt");
            _info2Txt = _rewardsTooltipsContainer.FindById<MultilineBitmapTextNode>("Info2Txt");
            _userTxt = _rewardsTooltipsContainer.FindById<BitmapTextNode>("UserTxt");
            _hiWithoutUser = _rewardsTooltipsContainer.FindById<BitmapTextNode>("hiWithoutUser");
            _hiWithUser = _rewardsTooltipsContainer.FindById<BitmapTextNode>("hiWithUser");
            _titleTxt = _rewardsTooltipsContainer.FindById<BitmapTextNode>("TitleTxt");
            _shareItBtn = _rewardsTooltipsContainer.FindById<ButtonNode>("ShareItBtn");
            _iconBtnTrsStatus = _iconBtn.FindById<ControlNode>("TrsStatus");
            _rewardsTooltipsContainerTrsStatus = _rewardsTooltipsContainer.FindById<ControlNode>("TrsStatus");
            _txtShareIt = _shareItBtn.FindById<BitmapTextNode>("txtShareIt");

            base.InitializeComponents();
        }
        #endregion
    }
}
