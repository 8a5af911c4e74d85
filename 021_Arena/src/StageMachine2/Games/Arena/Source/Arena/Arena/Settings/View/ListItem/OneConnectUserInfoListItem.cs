/*
 * Renders one settings row that shows the player's social login status. It turns the row's clicks
 * into calls on the bound model, or into the ConnectToFacebook and ConnectToAppleSignIn events.
 * InitializeComponents resolves the scene nodes by id. The constructor then wires the clicks,
 * reads a dynamic-config flag once to choose whether this row or a created SocialButtonsView
 * serves as View, and adds an avatar image node. Each SetData call stores the model and drives the
 * scene's state machines from which users it holds.
 */
using System;
using Autofac;
using ContentSystem;
using Evtero.Content;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Localization;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.DialogWindow;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.View;
using SF.Localization;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.CommonViews.Popups.Social;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.Contracts.Segments;
using SM.HGCore;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Social;
using BRITEVEX.Social.Avatar;
using BRITEVEX.Social.Facebook;
using SM.Utils.Extensions;
using SM.Utils.Stream;
using SocialNetwork.Features;
using Evtero.Scene.V3.Extensions;
namespace BRITEVEX.Arena.Arena.Settings.View.ListItem
{
    /// <summary>
    /// Scene file loaded for this row; every id passed to FindById in InitializeComponents has to
    /// exist in it, and every event string posted below has to be defined on the matching node's
    /// state machine.
    /// </summary>
    [SceneResource("Popups/CommonPopups/sceneOneConnectContainerLoginItem.object")]
    public class OneConnectUserInfoListItem : ScrollItemNode, IDataView<OneConnectUserInfoModel>,
        IConnectToLoginModeViewHolder, IConnectToAppleSignInAware
    {
        private readonly ISocialUserAvatarProvider _userAvatarProvider;
        private readonly IFeaturesFromDynamicConfigProvider _featuresFromDynamicConfigProvider;
        private readonly IAppleSignInSettings _appleSignInSettings;


        /// <summary>
        /// Avatar image created in the constructor and parented under _userAva; SetData only
        /// changes its Url, so it must already exist before the first SetData.
        /// </summary>
        private readonly WebImageNode _webImageNode;
        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Assigned only when the SocialAuthorizationMigration flag is off; with the flag on it
        /// stays null.
        /// </summary>
        private SocialButtonsView _socialButtonsView;
        /// <summary>
        /// Starting each event with an empty handler lets the click lambdas invoke it directly,
        /// with no null check, even when nothing has subscribed.
        /// </summary>
        public event Action ConnectToFacebook = () => { };
        public event Action ConnectToAppleSignIn = () => { };
        /// <summary>
        /// Last model passed to SetData; the three sign-in and sign-out click handlers forward to
        /// whichever model was stored most recently.
        /// </summary>
        private OneConnectUserInfoModel _model;

        public ControlNode _modeElement;
        public ContainerNode _connectBtnPlaceholder;
        public ButtonNode _oneConnectBtn;
        public ControlNode _statesConnectBtn;
        public BitmapTextNode _oneConnectLoginTxt;
        public MultilineBitmapTextNode _oneConnectLoginSmallTxt;
        public ControlNode _defaultIcon;
        public ContainerNode _userAva;
        public ButtonNode _fbSignOutBtn;
        public TtfTextNode _fbAccountTxt;
        public BitmapTextNode _txtConnectWithEmailAddress;
        public BitmapTextNode _txtFacebookAccount;
        public ButtonNode _oneConnectSignOutBtn;
        public BitmapTextNode _txtConnectWithFacebook;
        public BitmapTextNode _txtYouAreEmailConnected;
        public BitmapTextNode _emailAccountTxt;
        public BitmapTextNode _txtEmailAddress;
        public BitmapTextNode _oneConnectBtnBtnName;
        public ButtonNode _fbConnectBtn;
        public ButtonNode _appleConnectBtn;
        public BitmapTextNode _fbSignOutBtnBtnName;
        public BitmapTextNode _oneConnectSignOutBtnBtnName;
        public BitmapTextNode _txtSignInFB;
        public BitmapTextNode _txtSingInWithApple;

        public OneConnectUserInfoListItem(AbstractNode node, WebImageLoader webImageLoader,
            IHierarchicContentManager contentManager, ISocialUserAvatarProvider userAvatarProvider,
            IFeaturesFromDynamicConfigProvider featureProvider, 
            IAppleSignInSettings appleSignInSettings,
            UIFactory uiFactory) : base(node, contentManager)
        {
            _userAvatarProvider = userAvatarProvider;
            _featuresFromDynamicConfigProvider = featureProvider;
            _appleSignInSettings = appleSignInSettings;
            _uiFactory = uiFactory;
            // These button fields are assigned only in InitializeComponents, so that lookup must
            // have filled them by the time the base constructor returns, or subscribing here
            // dereferences null.
            _fbSignOutBtn.Clicked += FbSignOutBtnOnClicked;
            _oneConnectBtn.Clicked += OneConnectBtnOnClicked;
            _oneConnectSignOutBtn.Clicked += OneConnectSignOutBtnOnClicked;

            // The connect buttons raise this item's own events instead of calling the model, so
            // the subscriber decides how the Facebook or Apple login is carried out.
            _fbConnectBtn.Clicked += () => ConnectToFacebook();
            _appleConnectBtn.Clicked += () => ConnectToAppleSignIn();

            // Runs once per item, so the dynamic-config flag is read at construction; changing the
            // flag later does not alter an existing row.
            SetLoginButtonsVisibility();

            // Created after the flag check; SetData relies on this node being non-null whenever a
            // Facebook user is present.
            _webImageNode = new WebImageNode(node.Game, webImageLoader, true);
            _userAva.AddChild(_webImageNode);
        }

        private void OneConnectSignOutBtnOnClicked()
        {
            _model.FireOneConnectLogout();
        }

        private void OneConnectBtnOnClicked()
        {
            _model.FireOneConnectLogin();
        }

        /// <summary>
        /// Facebook sign-out goes to FireLogout, while the two OneConnect buttons use
        /// FireOneConnectLogin and FireOneConnectLogout.
        /// </summary>
        private void FbSignOutBtnOnClicked()
        {
            _model.FireLogout();
        }

        /// <summary>
        /// The tag argument is ignored. The Facebook block and the OneConnect block run
        /// independently. With both users present, ModeElement receives ShowFbSignOut and then
        /// ShowOneConnectSignOut, so the later event is the last one posted. With neither present,
        /// only ShowSALogin is posted and the Apple button check runs.
        /// </summary>
        public void SetData(OneConnectUserInfoModel model, int tag)
        {
            _model = model;
            var facebookUser = model.SocialNetworkUser;
            var oneConnectUser = model.OneConnectUserInfo;

            if (facebookUser != null)
            {
                // Any Gender value other than Female shows the man icon.
                if (facebookUser.Gender == Gender.Female)
                {
                    DefaultIcon_ShowWomanIcon();
                }
                else
                {
                    DefaultIcon_ShowManIcon();
                }

                ModeElement_ShowFbSignOut();
                // For example, FirstName "A" and LastName "B" give "A B". A null part interpolates
                // as an empty string, which leaves a leading or trailing space.
                _oneConnectLoginTxt.SetTrimmedText($"{facebookUser.FirstName} {facebookUser.LastName}");
                // The avatar URL is looked up through the provider by the social user's Id rather
                // than read from the user object.
                _webImageNode.Url = _userAvatarProvider.GetSocialUserAvatar(facebookUser.Id);
            }

            if (oneConnectUser != null)
            {
                ModeElement_ShowOneConnectSignOut();
            }
            else
            {
                ModeElement_ShowSALogin();
                // The Apple layout is only considered in the logged-out branch; the sign-out
                // branches never post to statesConnectBtn.
                SetAppleSignInButton();
            }
        }

        /// <summary>
        /// With SocialAuthorizationMigration enabled, this row is the View and keeps its own
        /// Facebook and Apple buttons. Otherwise a SocialButtonsView is created inside
        /// ConnectBtnPlaceholder, becomes the View and picks its buttons for the platform. This
        /// row's two connect buttons are then hidden, so only one set is visible.
        /// </summary>
        private void SetLoginButtonsVisibility()
        {
            if (_featuresFromDynamicConfigProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.SocialAuthorizationMigration))
            {
                View = this;
            }
            else
            {
                _socialButtonsView = _uiFactory.Create<SocialButtonsView>();
                _connectBtnPlaceholder.AddChild(_socialButtonsView);
                View = _socialButtonsView;
                _socialButtonsView.DefineLoginButtonsForPlatform();
				_fbConnectBtn.Hidden = true;
                _appleConnectBtn.Hidden = true;
            }
        }


        /// <summary>
        /// Both the platform setting and the SAAppleSignIn flag must be true. If either is false,
        /// no event is posted and statesConnectBtn keeps whatever state it was in.
        /// </summary>
        private void SetAppleSignInButton()
        {
	        if (_appleSignInSettings.IsFeatureAvailable &&
	            _featuresFromDynamicConfigProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.SAAppleSignIn))
	        {
		        StatesConnectBtn_FbPlusApple();
	        }
        }

        /// <summary>
        /// Points either at this item or at the created SocialButtonsView, as chosen by
        /// SetLoginButtonsVisibility.
        /// </summary>
        public IConnectToLoginModeAware View { get; set; }

        /// <summary>
        /// Posts a named event to ModeElement's state machine; each method below follows the same
        /// pattern of one fixed event string sent to one node.
        /// </summary>
        public void ModeElement_ShowSALogin()
        {
            _modeElement.PostStateMachineEvent("ShowSALogin");
        }

        public void ModeElement_ShowFbSignOut()
        {
            _modeElement.PostStateMachineEvent("ShowFbSignOut");
        }

        public void ModeElement_ShowOneConnectSignOut()
        {
            _modeElement.PostStateMachineEvent("ShowOneConnectSignOut");
        }

        public void ModeElement_ShowMergedSignOut()
        {
            _modeElement.PostStateMachineEvent("ShowMergedSignOut");
        }

        /// <summary>
        /// The button wrappers post noSoundHover, yesSoundHover or up; only the target button
        /// differs between these groups.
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

        public void StatesConnectBtn_Fb()
        {
            _statesConnectBtn.PostStateMachineEvent("Fb");
        }

        /// <summary>
        /// Selects the Facebook-plus-Apple layout of the connect button area; SetAppleSignInButton
        /// is the caller inside this class.
        /// </summary>
        public void StatesConnectBtn_FbPlusApple()
        {
            _statesConnectBtn.PostStateMachineEvent("FbPlusApple");
        }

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

        /// <summary>
        /// SetData picks between this and the woman icon from the Facebook user's gender.
        /// </summary>
        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.PostStateMachineEvent("ShowManIcon");
        }

        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.PostStateMachineEvent("ShowWomanIcon");
        }

        public void FbSignOutBtn_NoSoundHover()
        {
            _fbSignOutBtn.PostStateMachineEvent("noSoundHover");
        }

        public void FbSignOutBtn_YesSoundHover()
        {
            _fbSignOutBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void FbSignOutBtn_Up()
        {
            _fbSignOutBtn.PostStateMachineEvent("up");
        }

        public void OneConnectSignOutBtn_NoSoundHover()
        {
            _oneConnectSignOutBtn.PostStateMachineEvent("noSoundHover");
        }

        public void OneConnectSignOutBtn_YesSoundHover()
        {
            _oneConnectSignOutBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void OneConnectSignOutBtn_Up()
        {
            _oneConnectSignOutBtn.PostStateMachineEvent("up");
        }

        /// <summary>
        /// Most nodes are searched under ModeElement, and the button labels and connect buttons
        /// under their own parent buttons. Each parent field must therefore be assigned before its
        /// children are looked up, which this order keeps. The base call comes last, after every
        /// field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _modeElement = _sceneObject.FindById<ControlNode>("ModeElement");
            _connectBtnPlaceholder = _modeElement.FindById<ContainerNode>("ConnectBtnPlaceholder");
            _oneConnectBtn = _modeElement.FindById<ButtonNode>("OneConnectBtn");
            _statesConnectBtn = _modeElement.FindById<ControlNode>("statesConnectBtn");
            _oneConnectLoginTxt = _modeElement.FindById<BitmapTextNode>("oneConnectLoginTxt");
            _oneConnectLoginSmallTxt = _modeElement.FindById<MultilineBitmapTextNode>("oneConnectLoginSmallTxt");
            _defaultIcon = _modeElement.FindById<ControlNode>("DefaultIcon");
            _userAva = _modeElement.FindById<ContainerNode>("UserAva");
            _fbSignOutBtn = _modeElement.FindById<ButtonNode>("fbSignOutBtn");
            _fbAccountTxt = _modeElement.FindById<TtfTextNode>("fbAccountTxt");
            _txtConnectWithEmailAddress = _modeElement.FindById<BitmapTextNode>("txtConnectWithEmailAddress");
            _txtFacebookAccount = _modeElement.FindById<BitmapTextNode>("txtFacebookAccount");
            _oneConnectSignOutBtn = _modeElement.FindById<ButtonNode>("OneConnectSignOutBtn");
            _txtConnectWithFacebook = _modeElement.FindById<BitmapTextNode>("txtConnectWithFacebook");
            _txtYouAreEmailConnected = _modeElement.FindById<BitmapTextNode>("txtYouAreEmailConnected");
            _emailAccountTxt = _modeElement.FindById<BitmapTextNode>("EmailAccountTxt");
            _txtEmailAddress = _modeElement.FindById<BitmapTextNode>("txtEmailAddress");
            _oneConnectBtnBtnName = _oneConnectBtn.FindById<BitmapTextNode>("oneConnectBtnBtnName");
            _fbConnectBtn = _statesConnectBtn.FindById<ButtonNode>("fbConnectBtn");
            _appleConnectBtn = _statesConnectBtn.FindById<ButtonNode>("appleConnectBtn");
            _fbSignOutBtnBtnName = _fbSignOutBtn.FindById<BitmapTextNode>("fbSignOutBtnBtnName");
            _oneConnectSignOutBtnBtnName = _oneConnectSignOutBtn.FindById<BitmapTextNode>("oneConnectSignOutBtnBtnName");
            _txtSignInFB = _fbConnectBtn.FindById<BitmapTextNode>("txtSignInFB");
            _txtSingInWithApple = _appleConnectBtn.FindById<BitmapTextNode>("txtSingInWithApple");
            base.InitializeComponents();
        }
    }
}
