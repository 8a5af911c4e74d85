/*
 * Renders the account row of a settings list, plus a separate connect row. UserInfoListItem
 * receives a UserInfoModel through SetData. Based on whether the model carries a
 * SocialNetworkUser, and on the session's login mode and client type, it drives scene state
 * machines into an Apple sign-out, Facebook sign-out or generic sign-out state, or into a login
 * state with connect buttons. Sign-out clicks return to the model through FireLogout, while
 * connect clicks are re-raised as this item's own events. WebFacebookConnectListItem only forwards
 * its button click to FacebookConnectModel.FireFacebookLogin. Both classes look up their scene
 * nodes by id in InitializeComponents, and SetData must run before any click.
 */
using System;
using SYDENOR.Common.Network;
using SYDENOR.Common.Model;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.View;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Arena.Arena.Settings.View.ListItem.Internal;
using BRITEVEX.CommonViews.Popups.Social;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Social.Avatar;
using SocialNetwork.Features;
using ContentSystem.Scenes;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using Evtero.Renderers;

namespace BRITEVEX.Arena.Arena.Settings.View.ListItem
{
    /// <summary>
    /// The attribute names the scene object this item is built from; the ids looked up in
    /// InitializeComponents refer to nodes of that scene.
    /// </summary>
    [SceneResource("Popups/CommonPopups/sceneContainerLoginItem.object", ScreenConstructor.V3, SceneVersion.V4)]
    public class UserInfoListItem : ScrollItemNode, IDataView<UserInfoModel>, IConnectToLoginModeViewHolder, IConnectToAppleSignInAware
    {
        /// <summary>
        /// Turns a social user id into an avatar URL; it is used only for the Facebook-or-default
        /// signed-in layout.
        /// </summary>
        private readonly ISocialUserAvatarProvider _userAvatarProvider;
        /// <summary>
        /// Child of _userAva that shows the avatar. Its Url is replaced each time a signed-in,
        /// non-Apple user is bound.
        /// </summary>
        private readonly WebImageNode _webImageNode;
        /// <summary>
        /// Created only when the new connection screen feature is off; in the other branch it is
        /// not assigned.
        /// </summary>
        private SocialButtonsView _socialButtonsView;
        private readonly IFeaturesFromDynamicConfigProvider _featuresFromDynamicConfigProvider;
        private readonly IGameSession _gameSession;
        private readonly IAppleSignInSettings _appleSignInSettings;
        private readonly UIFactory _uiFactory;
        /// <summary>
        /// Apple sign-in availability captured on the last SetData call that had no user, then
        /// passed to SetStateForSettingsLogin.
        /// </summary>
        private bool _appleIdEnabled;
        /// <summary>
        /// Model from the last SetData call. The shared sign-out handler fires on it, so SetData
        /// must run before any sign-out click.
        /// </summary>
        private UserInfoModel _userInfoModel;
        /// <summary>
        /// The nodes in this group are found directly under the scene root or under ModeElement by
        /// InitializeComponents.
        /// </summary>
        public ControlNode _modeElement;
        public ControlNode _defaultIcon;
        public ContainerNode _userAva;
        public Evtero.Scene.V3.Widgets.ButtonNode _signOutBtn;
        public ContainerNode _signOutTexts;
        public TtfTextNode _nameTxt;
        public Evtero.Scene.V3.Widgets.ButtonNode _signOutBtnFB;
        public ContainerNode _text;
        public Evtero.Scene.V3.Widgets.ButtonNode _signOutBtnApple;
        public ContainerNode _connectBtnPlaceholder;

        /// <summary>
        /// Nodes one level deeper, found inside the sign-out buttons, the text container and the
        /// connect-button state node.
        /// </summary>
        public ControlNode _statesConnectBtn;
        public BitmapTextNode _userInfoListLoginTxt;
        public MultilineBitmapTextNode _userInfoListLoginSmallTxt;
        public BitmapTextNode _btnName;
        public BitmapTextNode _txtSignout;
        public BitmapTextNode _line0;
        public BitmapTextNode _txtSignOut;
        public Evtero.Scene.V3.Widgets.ButtonNode _fbConnectBtn;
        public Evtero.Scene.V3.Widgets.ButtonNode _appleConnectBtn;

        /// <summary>
        /// Text containers and the label nodes inside them. The ...Text properties below read the
        /// visible text of these labels.
        /// </summary>
        public ContainerNode _signOutBtntexts;
        public ContainerNode _signOutTextstexts;
        public ContainerNode _texttexts;
        public BitmapTextNode _txt_EDIT;
        public BitmapTextNode _txt_INFO;
        public BitmapTextNode _txt_SIGN_OUT_SIGN_OUT;
        public BitmapTextNode _line0_Facebook_Account;
        public BitmapTextNode _line0_Apple_ID;
        public BitmapTextNode _txtSignInFB;
        public BitmapTextNode _txtSingInWithApple;

        /// <summary>
        /// Stores the services, wires the button clicks and builds the avatar node. The scene node
        /// fields are used here without being looked up, so InitializeComponents must already have
        /// filled them before this body runs.
        /// </summary>
        public UserInfoListItem(
            AbstractNode node, 
            WebImageLoader webImageLoader,
            IHierarchicContentManager contentManager, 
            ISocialUserAvatarProvider userAvatarProvider,
            UIFactory uiFactory,
            IFeaturesFromDynamicConfigProvider featureProvider,
            IGameSession gameSession,
            IAppleSignInSettings appleSignInSettings)
            : base(node, contentManager)
        {
            _gameSession = gameSession;
            _featuresFromDynamicConfigProvider = featureProvider;
            _userAvatarProvider = userAvatarProvider;
            _uiFactory = uiFactory;
            _appleSignInSettings = appleSignInSettings;
            // All three sign-out buttons share one handler, so whichever sign-out layout is
            // visible ends in the same model call.
            _signOutBtnFB.Clicked += OnLogoutBtnClicked;
            _signOutBtnApple.Clicked += OnLogoutBtnClicked;
            _signOutBtn.Clicked += OnLogoutBtnClicked;
            // These lambdas read the event when the click happens, so handlers added to
            // ConnectToFacebook or ConnectToAppleSignIn after construction are still invoked.
            _fbConnectBtn.Clicked += () => ConnectToFacebook();
            _appleConnectBtn.Clicked += () => ConnectToAppleSignIn();
            // Copies the visible text of the sign-out label node onto the label of the plain
            // sign-out button.
            _btnName.TextLineRenderer.Text = TxtSIGNOUTSIGNOUTText;
            // The avatar node is created once per item and reused; SetData only changes its Url.
            _webImageNode = new WebImageNode(node.Game, webImageLoader, true);
            _userAva.AddChild(_webImageNode);
        }

        /// <summary>
        /// Handler of login-mode actions. SetStateForSettingsLogin sets it to this item or to the
        /// created SocialButtonsView, and it is not touched while a user is shown.
        /// </summary>
        public IConnectToLoginModeAware View { get; set; }

        /// <summary>
        /// Both start with an empty handler, so a connect click with no subscribers does not throw.
        /// </summary>
        public event Action ConnectToFacebook = () => { };
        public event Action ConnectToAppleSignIn = () => { };

        /// <summary>
        /// Shared sign-out handler; it reaches UserInfoModel.Logout through FireLogout.
        /// </summary>
        private void OnLogoutBtnClicked()
        {
            _userInfoModel.FireLogout();
        }

        /// <summary>
        /// Picks the row state from the model. A non-null SocialNetworkUser means a user is signed
        /// in, and then LoginMode chooses the Apple layout or the Facebook-or-default layout. A
        /// null user shows the login layout instead. The tag argument is not used.
        /// </summary>
        public void SetData(UserInfoModel model, int tag)
        {
            _userInfoModel = model;

            var user = _userInfoModel.SocialNetworkUser;
            if (user != null)
            {
                if (_gameSession.LoginMode == LoginMode.AppleSignIn)
                {
                    SetLogoutStateForApple(user);
                }
                else
                {
                    SetLogoutStateForFacebookOrDefault(user);
                }
            }
            else
            {
                // Apple availability is read again on every bind without a user, so the next bind
                // after a change in the setting picks it up.
                _appleIdEnabled = _appleSignInSettings.IsFeatureAvailable;
                // Sets up the connect buttons first, then switches ModeElement to its login state.
                SetStateForSettingsLogin(_appleIdEnabled);
                ModeElement_ShowLogin();
            }
        }

        private void SetLogoutStateForFacebookOrDefault(SocialNetworkUser socialNetworkUser)
        {
            // Any gender value other than Female, including an unset one, gets the man icon.
            if (socialNetworkUser.Gender == Gender.Female)
            {
                DefaultIcon_ShowWomanIcon();
            }
            else
            {
                DefaultIcon_ShowManIcon();
            }

            // The Facebook sign-out layout is used only for Facebook login on clients other than
            // WebPC and PWAIos. For example, Facebook login on WebPC falls through to the generic
            // ShowLogout state, and _line0 keeps whatever text it had before.
            if (_gameSession.LoginMode == LoginMode.Facebook &&
                _gameSession.ClientType != ClientType.WebPC &&
                _gameSession.ClientType != ClientType.PWAIos)
            {
                ModeElement_ShowFBLogout();
                _line0.SetTrimmedText(Line0FacebookAccountText);
            }
            else
            {
                ModeElement_ShowLogout();
            }

            // string.Format renders a null name part as empty. A user with only a first name such
            // as "Ann" therefore shows as "Ann " with a trailing space.
            _nameTxt.SetTrimmedText(string.Format("{0} {1}", socialNetworkUser.FirstName, socialNetworkUser.LastName));
            // The avatar URL comes from the provider by user id, not from any field of the user
            // object.
            _webImageNode.Url = _userAvatarProvider.GetSocialUserAvatar(socialNetworkUser.Id);
        }

        /// <summary>
        /// The Apple layout puts the email into the name field. It leaves the default icon and the
        /// avatar image as they were.
        /// </summary>
        private void SetLogoutStateForApple(SocialNetworkUser socialNetworkUser)
        {
            ModeElement_ShowAppleLogout();
            _nameTxt.SetTrimmedText(string.Format("{0}", socialNetworkUser.Email));
            _line0.SetTrimmedText(Line0AppleIDText);
        }

        /// <summary>
        /// Decides who handles the login buttons. With NewConnectionScreenAndController enabled,
        /// this item becomes the View and keeps its own connect buttons. FbPlusApple is posted only
        /// when the UserInfoListItem feature is also enabled and Apple is available; otherwise no
        /// event is sent and statesConnectBtn stays in its current state. With the feature
        /// disabled, a SocialButtonsView is placed in the placeholder and takes over.
        /// </summary>
        private void SetStateForSettingsLogin(bool appleIdEnabled = false)
        {
            if (_featuresFromDynamicConfigProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.NewConnectionScreenAndController))
            {
                View = this;

                if (_featuresFromDynamicConfigProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.UserInfoListItem) && appleIdEnabled)
                {
                    StatesConnectBtn_FbPlusApple();
                }
            }
            else
            {
                // A new SocialButtonsView is created and added to the placeholder on every call
                // that reaches this branch.
                _socialButtonsView = _uiFactory.Create<SocialButtonsView>();
                _connectBtnPlaceholder.AddChild(_socialButtonsView);
                View = _socialButtonsView;
                _socialButtonsView.DefineLoginButtonsForPlatform();
                // The item's own connect buttons are hidden, so only the buttons of the created
                // view remain visible.
                _fbConnectBtn.Hidden = true;
                _appleConnectBtn.Hidden = true;
            }
        }

        #region ScrollItemNode

        /// <summary>
        /// Each of these properties reads the node's current visible text on every access rather
        /// than caching it.
        /// </summary>
        public string TxtEDITText
        {
            get
            {
                return _txt_EDIT.GetVisualText();
            }
        }

        public string TxtINFOText
        {
            get
            {
                return _txt_INFO.GetVisualText();
            }
        }

        public string TxtSIGNOUTSIGNOUTText
        {
            get
            {
                return _txt_SIGN_OUT_SIGN_OUT.GetVisualText();
            }
        }

        public string Line0FacebookAccountText
        {
            get
            {
                return _line0_Facebook_Account.GetVisualText();
            }
        }

        public string Line0AppleIDText
        {
            get
            {
                return _line0_Apple_ID.GetVisualText();
            }
        }

        #endregion

        #region Custom

        /// <summary>
        /// Each method posts one named event to a scene state machine; the string must match an
        /// event name defined in the scene.
        /// </summary>
        public void ModeElement_ShowLogout()
        {
            _modeElement.PostStateMachineEvent("ShowLogout");
        }

        public void ModeElement_ShowFBLogout()
        {
            _modeElement.PostStateMachineEvent("ShowFBLogout");
        }

        public void ModeElement_ShowAppleLogout()
        {
            _modeElement.PostStateMachineEvent("ShowAppleLogout");
        }

        public void ModeElement_ShowLogin()
        {
            _modeElement.PostStateMachineEvent("ShowLogin");
        }

        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.PostStateMachineEvent("ShowManIcon");
        }

        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.PostStateMachineEvent("ShowWomanIcon");
        }

        /// <summary>
        /// Hover and release events for the three sign-out buttons, each posted to that button's
        /// own state machine.
        /// </summary>
        public void SignOutBtn_NoSoundHover()
        {
            _signOutBtn.PostStateMachineEvent("noSoundHover");
        }

        public void SignOutBtn_YesSoundHover()
        {
            _signOutBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void SignOutBtn_Up()
        {
            _signOutBtn.PostStateMachineEvent("up");
        }

        public void SignOutBtnFB_NoSoundHover()
        {
            _signOutBtnFB.PostStateMachineEvent("noSoundHover");
        }

        public void SignOutBtnFB_YesSoundHover()
        {
            _signOutBtnFB.PostStateMachineEvent("yesSoundHover");
        }

        public void SignOutBtnFB_Up()
        {
            _signOutBtnFB.PostStateMachineEvent("up");
        }

        public void SignOutBtnApple_NoSoundHover()
        {
            _signOutBtnApple.PostStateMachineEvent("noSoundHover");
        }

        public void SignOutBtnApple_YesSoundHover()
        {
            _signOutBtnApple.PostStateMachineEvent("yesSoundHover");
        }

        public void SignOutBtnApple_Up()
        {
            _signOutBtnApple.PostStateMachineEvent("up");
        }

        /// <summary>
        /// Selects the connect-button layout. SetStateForSettingsLogin itself posts only
        /// FbPlusApple.
        /// </summary>
        public void StatesConnectBtn_Fb()
        {
            _statesConnectBtn.PostStateMachineEvent("Fb");
        }

        public void StatesConnectBtn_FbPlusApple()
        {
            _statesConnectBtn.PostStateMachineEvent("FbPlusApple");
        }

        /// <summary>
        /// Hover and release events for the Facebook and Apple connect buttons.
        /// </summary>
        public void FbConnectBtn_NoSoundHover()
        {
            _fbConnectBtn.PostStateMachineEvent("noSoundHover");
        }

        public void FbConnectBtn_YesSoundHover()
        {
            _fbConnectBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void FbConnectBtn_Up()
        {
            _fbConnectBtn.PostStateMachineEvent("up");
        }

        public void AppleConnectBtn_NoSoundHover()
        {
            _appleConnectBtn.PostStateMachineEvent("noSoundHover");
        }

        public void AppleConnectBtn_YesSoundHover()
        {
            _appleConnectBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void AppleConnectBtn_Up()
        {
            _appleConnectBtn.PostStateMachineEvent("up");
        }

        #endregion

        /// <summary>
        /// Looks up each scene node by id, parents before children, because every later lookup
        /// searches inside a node found earlier. For example, _btnName is searched inside
        /// _signOutBtn, so _signOutBtn must be assigned first. The base implementation runs only
        /// after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _modeElement = _sceneObject.FindById<ControlNode>("ModeElement");
            _defaultIcon = _modeElement.FindById<ControlNode>("DefaultIcon");
            _userAva = _modeElement.FindById<ContainerNode>("UserAva");
            _signOutBtn = _modeElement.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("SignOutBtn");
            _signOutTexts = _modeElement.FindById<ContainerNode>("signOutTexts");
            _nameTxt = _modeElement.FindById<TtfTextNode>("NameTxt");
            _signOutBtnFB = _modeElement.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("SignOutBtnFB");
            _text = _modeElement.FindById<ContainerNode>("Text");
            _signOutBtnApple = _modeElement.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("SignOutBtnApple");
            _connectBtnPlaceholder = _modeElement.FindById<ContainerNode>("ConnectBtnPlaceholder");

            _statesConnectBtn = _modeElement.FindById<ControlNode>("statesConnectBtn");
            _userInfoListLoginTxt = _modeElement.FindById<BitmapTextNode>("userInfoListLoginTxt");
            _userInfoListLoginSmallTxt = _modeElement.FindById<MultilineBitmapTextNode>("userInfoListLoginSmallTxt");
            // Each sign-out button has its own label node, so each label is looked up through its
            // own button.
            _btnName = _signOutBtn.FindById<BitmapTextNode>("BtnName");
            _txtSignout = _signOutBtnFB.FindById<BitmapTextNode>("txtSignout");
            _line0 = _text.FindById<BitmapTextNode>("Line0");
            _txtSignOut = _signOutBtnApple.FindById<BitmapTextNode>("txtSignOut");
            _fbConnectBtn = _statesConnectBtn.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("fbConnectBtn");
            _appleConnectBtn = _statesConnectBtn.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("appleConnectBtn");

            // All three containers have a child with the same id "texts", so each one is found
            // through its own parent to get the right node.
            _signOutBtntexts = _signOutBtn.FindById<ContainerNode>("texts");
            _signOutTextstexts = _signOutTexts.FindById<ContainerNode>("texts");
            _texttexts = _text.FindById<ContainerNode>("texts");
            _txt_EDIT = _signOutBtntexts.FindById<BitmapTextNode>("txt_EDIT");
            _txt_INFO = _signOutBtntexts.FindById<BitmapTextNode>("txt_INFO");
            _txt_SIGN_OUT_SIGN_OUT = _signOutTextstexts.FindById<BitmapTextNode>("txt_SIGN_OUT_SIGN_OUT");
            _line0_Facebook_Account = _texttexts.FindById<BitmapTextNode>("line0_Facebook_Account");
            _line0_Apple_ID = _texttexts.FindById<BitmapTextNode>("line0_Apple_ID");
            _txtSignInFB = _fbConnectBtn.FindById<BitmapTextNode>("txtSignInFB");
            _txtSingInWithApple = _appleConnectBtn.FindById<BitmapTextNode>("txtSingInWithApple");

            base.InitializeComponents();
        }

    }

    /// <summary>
    /// A simpler connect row built from its own scene object. Its single button asks
    /// FacebookConnectModel to raise Login.
    /// </summary>
    [SceneResource("Popups/CommonPopups/sceneContainerLoginItemPWA.object", ScreenConstructor.V3, SceneVersion.V4)]
    public class WebFacebookConnectListItem : ScrollItemNode, IDataView<FacebookConnectModel>
    {
        /// <summary>
        /// Set by SetData and used by the click handler, so SetData must run before the first
        /// click.
        /// </summary>
        private FacebookConnectModel _facebookConnectModel;
        public Evtero.Scene.V3.Widgets.ButtonNode _connectBtnPlaceholder;
        public BitmapTextNode _loginTxt;
        public BitmapTextNode _loginSmallTxt;
        public BitmapTextNode _connectBtnPlaceholderBtnName;

        public WebFacebookConnectListItem(AbstractNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            // Subscribes to the button that InitializeComponents has already found.
            _connectBtnPlaceholder.Clicked += OnFacebookLoginClicked;
        }

        private void OnFacebookLoginClicked()
        {
            _facebookConnectModel.FireFacebookLogin();
        }

        /// <summary>
        /// Only stores the model; no text is changed here, and tag is not used.
        /// </summary>
        public void SetData(FacebookConnectModel model, int tag)
        {
            _facebookConnectModel = model;
        }

        /// <summary>
        /// Named events posted to the connect button's state machine; the strings must match the
        /// scene's event names.
        /// </summary>
        public void ConnectBtnPlaceholder_NoSoundHover()
        {
            _connectBtnPlaceholder.PostStateMachineEvent("noSoundHover");
        }

        public void ConnectBtnPlaceholder_YesSoundHover()
        {
            _connectBtnPlaceholder.PostStateMachineEvent("yesSoundHover");
        }

        public void ConnectBtnPlaceholder_Up()
        {
            _connectBtnPlaceholder.PostStateMachineEvent("up");
        }

        /// <summary>
        /// The button is found first because its label node is searched inside it. The base
        /// implementation runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _connectBtnPlaceholder = _sceneObject.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("ConnectBtnPlaceholder");
            _loginTxt = _sceneObject.FindById<BitmapTextNode>("LoginTxt");
            _loginSmallTxt = _sceneObject.FindById<BitmapTextNode>("LoginSmallTxt");
            _connectBtnPlaceholderBtnName = _connectBtnPlaceholder.FindById<BitmapTextNode>("connectBtnPlaceholderBtnName");

            base.InitializeComponents();
        }

    }

}
