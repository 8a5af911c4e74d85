/*
 * Login popup that closes with a LoginPopupResult naming the sign-in path the player chose. The
 * constructor places a SocialButtonsView in the placeholder node and wires its Facebook and Apple
 * callbacks, plus the OneConnect, close and later buttons. It also sets the social buttons' state
 * from a dynamic-config flag and hides OneConnect when that feature is off. Each click raises its
 * public event first and then closes the popup with the matching result. Close, later and the back
 * button all map to LoginToStandalone. Dispose unhooks the same handlers and disposes the social
 * view.
 */
using System;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews;
using BRITEVEX.CommonViews.Popups.Social;
using Evtero.Content;
using ContentSystem;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext;
using SYDENOR.Common.Analytics;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Segments;

namespace BRITEVEX.Arena.Login.UI
{
    [SceneResource("LoginScreen/OneConnect/sceneConnectSocialPopup@.object")]
    public class LoginScreenWithOneConnect : PopupV3<LoginPopupResult>, ILoginScreen, IDisposable
    {
        /// <summary>
        /// Each event starts as an empty delegate, so Invoke needs no null check.
        /// </summary>
        public event Action LaterClicked = () => { };
        public event Action FacebookClicked = () => { };
        public event Action OneConnectClicked = () => { };
        public event Action AppleSignInClicked = () => { };

        /// <summary>
        /// Created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly SocialButtonsView _socialButtonsView;
        private readonly bool _appleIdEnabled;

        public ButtonNode _oneConnectBtn;
        public ControlNode _connectBtnPlaceholder;
        public ControlNode _states_btnLater;
        public MultilineBitmapTextNode _wrapText;
        public ControlNode _closeBtnStatus;
        public BitmapTextNode _btnEmailPhone;
        public ButtonNode _laterBtn;
        public ButtonNode _closeBtn;
        public BitmapTextNode _btnName;

        /// <summary>
        /// The node fields are used right away below. They are assigned only in
        /// InitializeComponents, so the base constructor must already have run it.
        /// </summary>
        public LoginScreenWithOneConnect(ContainerNode rootNode, IHierarchicContentManager contentManager,
            UIFactory uiFactory, IFeaturesFromDynamicConfigProvider featuresFromDynamicConfigProvider)
            : base(rootNode, contentManager)
        {
            _socialButtonsView = uiFactory.Create<SocialButtonsView>();
            _connectBtnPlaceholder.AddChild(_socialButtonsView);
            _socialButtonsView.DefineLoginButtonsForPlatform();
            _socialButtonsView.ConnectToFacebook += FacebookBtn_Clicked;
            _socialButtonsView.ConnectToAppleSignIn += AppleSignInBtn_Clicked;
            _oneConnectBtn.Clicked += OneConnectBtn_Clicked;
            _closeBtn.Clicked += CloseBtn_Clicked;
            _laterBtn.Clicked += CloseBtn_Clicked;
            _appleIdEnabled = featuresFromDynamicConfigProvider
                .IsFeatureEnabled(FeaturesFromDynamicConfig.LoginScreenNetworksUseAppleId);
            // The second argument is false here; WithAppleId repeats the call with true while
            // keeping the same flag.
            _socialButtonsView.SetLoginScreenButtonsState(_appleIdEnabled, false);

            // With the feature off, the OneConnect button is hidden and inactive, so it cannot
            // raise OneConnectClicked.
            if (!featuresFromDynamicConfigProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.OneConnect))
            {
                WithoutOneConnect();
            }

        }

        public IConnectToLoginModeAware View => _socialButtonsView;

        /// <summary>
        /// Unsubscribes exactly what the constructor subscribed, including CloseBtn_Clicked on both
        /// close and later, before disposing the social view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _socialButtonsView.ConnectToFacebook -= FacebookBtn_Clicked;
                _socialButtonsView.ConnectToAppleSignIn -= AppleSignInBtn_Clicked;
                _oneConnectBtn.Clicked -= OneConnectBtn_Clicked;
                _closeBtn.Clicked -= CloseBtn_Clicked;
                _laterBtn.Clicked -= CloseBtn_Clicked;
                _socialButtonsView.DisposeIfNotNull();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Fluent helper: posts the show event to the close-button status node and returns this for
        /// chaining.
        /// </summary>
        public LoginScreenWithOneConnect WithCloseButton()
        {
            CloseBtnStatus_Show();

            return this;
        }
        public LoginScreenWithOneConnect WithoutOneConnect()
        {
            _oneConnectBtn.Visible = false;
            _oneConnectBtn.Active = false;

            return this;
        }
        /// <summary>
        /// Returns ILoginScreen rather than the concrete type, so in a chain it has to come after
        /// WithCloseButton and WithoutOneConnect.
        /// </summary>
        public ILoginScreen WithAppleId()
        {
            _socialButtonsView.SetLoginScreenButtonsState(_appleIdEnabled, true);
            return this;
        }

        /// <summary>
        /// The event fires before DoClose, so subscribers run before the popup is closed with its
        /// result.
        /// </summary>
        private void FacebookBtn_Clicked()
        {
            FacebookClicked.Invoke();
            DoClose(LoginPopupResult.LoginToFacebook);
        }

        private void AppleSignInBtn_Clicked()
        {
            AppleSignInClicked.Invoke();
            DoClose(LoginPopupResult.LoginToAppleSignIn);
        }

        private void OneConnectBtn_Clicked()
        {
            OneConnectClicked.Invoke();
            DoClose(LoginPopupResult.LoginToOneConnect);
        }

        /// <summary>
        /// Shared by the close and later buttons; both count as choosing standalone login.
        /// </summary>
        private void CloseBtn_Clicked()
        {
            LaterClicked.Invoke();
            DoClose(LoginPopupResult.LoginToStandalone);
        }

        /// <summary>
        /// Matches the close button, so every way of dismissing the popup yields the same event and
        /// result.
        /// </summary>
        protected override void OnBackButton()
        {
            LaterClicked.Invoke();
            DoClose(LoginPopupResult.LoginToStandalone);
        }

        /// <summary>
        /// These helpers post fixed event names to the scene's state machines, and the names must
        /// match the states defined in the scene resource.
        /// </summary>
        public void OneConnectBtn_NoSoundHover()
        {
            _oneConnectBtn.PostStateMachineEvent("noSoundHover");
        }

        public void OneConnectBtn_YesSoundHover()
        {
            _oneConnectBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void OneConnectBtn_Up()
        {
            _oneConnectBtn.PostStateMachineEvent("up");
        }

        public void States_btnLater_Default()
        {
            _states_btnLater.PostStateMachineEvent("default");
        }

        public void States_btnLater_Center()
        {
            _states_btnLater.PostStateMachineEvent("center");
        }

        public void LaterBtn_NoSoundHover()
        {
            _laterBtn.PostStateMachineEvent("noSoundHover");
        }

        public void LaterBtn_YesSoundHover()
        {
            _laterBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void LaterBtn_Up()
        {
            _laterBtn.PostStateMachineEvent("up");
        }

        public void CloseBtnStatus_Hide()
        {
            _closeBtnStatus.PostStateMachineEvent("hide");
        }

        public void CloseBtnStatus_Show()
        {
            _closeBtnStatus.PostStateMachineEvent("show");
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

        /// <summary>
        /// _btnEmailPhone, _laterBtn, _closeBtn and _btnName are found inside other looked-up
        /// nodes, so their parents must be assigned first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _oneConnectBtn = _sceneObject.FindById<ButtonNode>("OneConnectBtn");
            _connectBtnPlaceholder = _sceneObject.FindById<ControlNode>("ConnectBtnPlaceholder");
            _states_btnLater = _sceneObject.FindById<ControlNode>("states_btnLater");
            _wrapText = _sceneObject.FindById<MultilineBitmapTextNode>("wrapText");
            _closeBtnStatus = _sceneObject.FindById<ControlNode>("closeBtnStatus");
            _btnEmailPhone = _oneConnectBtn.FindById<BitmapTextNode>("BtnEmailPhone");
            _laterBtn = _states_btnLater.FindById<ButtonNode>("LaterBtn");
            _closeBtn = _closeBtnStatus.FindById<ButtonNode>("closeBtn");
            _btnName = _laterBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
