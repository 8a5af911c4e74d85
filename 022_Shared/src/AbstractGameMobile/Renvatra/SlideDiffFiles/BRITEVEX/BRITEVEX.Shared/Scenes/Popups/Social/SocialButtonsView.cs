/*
 * A popup view with social sign-in buttons, loaded from its scene resource. The base constructor
 * resolves the nodes in InitializeComponents. The constructor body then routes each button click
 * to its matching Connect event and shows or hides each provider's button according to
 * dynamic-config feature flags. Later calls refine the layout: SetLoginScreenButtonsState and
 * DefineLoginButtonsForPlatform switch the connect button's state machine and hide buttons. The
 * remaining public methods post hover and up events to individual buttons' state machines.
 */
using System;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext;
using BRITEVEX.Contracts.Segments;

namespace BRITEVEX.CommonViews.Popups.Social
{
    [SceneResource("SocialPopups/sceneSocialbtn.object", ScreenConstructor.SharedCM)]
    public class SocialButtonsView : PopupV3<Unit>, IConnectToFacebookAware, IConnectToLoginModeAware,
        IConnectToMailruAware, IConnectToOdnoklassnikiAware, IConnectToVkontakteAware, IConnectToAppleSignInAware
    {
        /// <summary>
        /// Each event starts with an empty handler, so the click lambdas can invoke it without a
        /// null check even when nobody has subscribed.
        /// </summary>
        public event Action ConnectToFacebook = () => { };
        public event Action ConnectToMailru = () => { };
        public event Action ConnectToOdnoklassniki = () => { };
        public event Action ConnectToVkontakte = () => { };
        public event Action ConnectToAppleSignIn = () => { };

        private readonly IFeaturesFromDynamicConfigProvider _featureProvider;

        public ControlNode _statesConnectBtn;
        public BoundsLayoutElementNode _mmConnectBtn;
        public BoundsLayoutElementNode _odConnectBtn;
        public BoundsLayoutElementNode _vkConnectBtn;
        public ControlNode _connectBtn;
        public ButtonNode _btn_MM;
        public ButtonNode _btn_OD;
        public ButtonNode _btn_VK;
        public ContainerNode _fbConnectBtn;
        public ContainerNode _appleConnectBtn;
        public ButtonNode _btn_FB;
        public ButtonNode _btn_AP;
        public BitmapTextNode _txtSignInFB;
        public BitmapTextNode _signInAppleTxt;

        public SocialButtonsView(ContainerNode rootNode, IHierarchicContentManager contentManager, 
            IFeaturesFromDynamicConfigProvider featureProvider) : base(rootNode, contentManager)
        {
            _featureProvider = featureProvider;
            // The lambdas read the event at click time, so handlers added after construction still
            // receive the click.
            _btn_FB.Clicked += () => ConnectToFacebook();
            _btn_MM.Clicked += () => ConnectToMailru();
            _btn_OD.Clicked += () => ConnectToOdnoklassniki();
            _btn_VK.Clicked += () => ConnectToVkontakte();
            _btn_AP.Clicked += () => ConnectToAppleSignIn();

            // Facebook and Apple sit in plain containers, and the other three sit in layout
            // elements. The overload chosen decides whether the layout entry is updated too.
            SetLayoutVisibility(_fbConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Facebook));
            SetLayoutVisibility(_appleConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.AppleSignIn));
            SetLayoutVisibility(_mmConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Mailru));
            SetLayoutVisibility(_odConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Odnoklassniki));
            SetLayoutVisibility(_vkConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Vkontakte));
        }

        private static void SetLayoutVisibility(ContainerNode node, bool state)
        {
            node.Active = state;
            node.Visible = state;
        }

        /// <summary>
        /// Besides Active and Visible, this sets LayoutElement.Ignore to the opposite of state, so
        /// a shown button has Ignore false and a hidden one has Ignore true.
        /// </summary>
        private static void SetLayoutVisibility(BoundsLayoutElementNode node, bool state)
        {
            node.Active = state;
            node.Visible = state;
            node.LayoutElement.Ignore = !state;
        }

        /// <summary>
        /// Example: (true, true) posts fbPlusApple, while (true, false) and (false, either) post
        /// default and hide the Apple container. The else-if condition covers every case the first
        /// branch doesn't.
        /// </summary>
        public void SetLoginScreenButtonsState(bool appleIdEnabled, bool showAppleId = false)
        {
            if (appleIdEnabled && showAppleId)
                ConnectBtn_FbPlusApple();
            else if (!appleIdEnabled || (appleIdEnabled && !showAppleId))
            {
                ConnectBtn_Default();
                _appleConnectBtn.Hidden = true;
            }
        }

        public void DefineLoginButtonsForPlatform()
        {
            // This reads the visibility set from the feature flags. If any of the MM, OD or VK
            // buttons is visible, the Facebook and Apple containers are hidden.
            if (_vkConnectBtn.Visible || _mmConnectBtn.Visible || _odConnectBtn.Visible)
            {
                _fbConnectBtn.Hidden = true;
                _appleConnectBtn.Hidden = true;
            }
        }

        public bool IsLaterButtonInCenter()
        {
            // Returns true only when the Facebook container is visible and the Apple container
            // isn't, judged by their Visible flags.
            return _fbConnectBtn.Visible && !_appleConnectBtn.Visible;
        }

        public void ConnectBtn_Default()
        {
             // The connect button's state machine receives three events here: default, fbPlusApple
             // and apple. These names must match the ones it defines.
             _connectBtn.PostStateMachineEvent("default");
        }

        public void ConnectBtn_FbPlusApple()
        {
            _connectBtn.PostStateMachineEvent("fbPlusApple");
        }

        public void ConnectBtn_Apple()
        {
            _connectBtn.PostStateMachineEvent("apple");
        }

        /// <summary>
        /// Each of these methods posts noSoundHover, yesSoundHover or up to one button's state
        /// machine, and these names must also match the ones defined in the scene's state machine.
        /// </summary>
        public void Btn_FB_NoSoundHover()
        {
            _btn_FB.PostStateMachineEvent("noSoundHover");
        }

        public void Btn_FB_YesSoundHover()
        {
            _btn_FB.PostStateMachineEvent("yesSoundHover");
        }

        public void Btn_FB_Up()
        {
            _btn_FB.PostStateMachineEvent("up");
        }

        public void Btn_AP_NoSoundHover()
        {
            _btn_AP.PostStateMachineEvent("noSoundHover");
        }

        public void Btn_AP_YesSoundHover()
        {
            _btn_AP.PostStateMachineEvent("yesSoundHover");
        }

        public void Btn_AP_Up()
        {
            _btn_AP.PostStateMachineEvent("up");
        }

        public void Btn_MM_NoSoundHover()
        {
            _btn_MM.PostStateMachineEvent("noSoundHover");
        }

        public void Btn_MM_YesSoundHover()
        {
            _btn_MM.PostStateMachineEvent("yesSoundHover");
        }

        public void Btn_MM_Up()
        {
            _btn_MM.PostStateMachineEvent("up");
        }

        public void Btn_OD_NoSoundHover()
        {
            _btn_OD.PostStateMachineEvent("noSoundHover");
        }

        public void Btn_OD_YesSoundHover()
        {
            _btn_OD.PostStateMachineEvent("yesSoundHover");
        }

        public void Btn_OD_Up()
        {
            _btn_OD.PostStateMachineEvent("up");
        }

        public void Btn_VK_NoSoundHover()
        {
            _btn_VK.PostStateMachineEvent("noSoundHover");
        }

        public void Btn_VK_YesSoundHover()
        {
            _btn_VK.PostStateMachineEvent("yesSoundHover");
        }

        public void Btn_VK_Up()
        {
            _btn_VK.PostStateMachineEvent("up");
        }


        protected override void InitializeComponents()
        {
            // Parents are resolved before children because each child is looked up inside its
            // parent: statesConnectBtn first, then ConnectBtn, then the Facebook and Apple
            // containers, then their buttons and text nodes.
            _statesConnectBtn = _sceneObject.FindById<ControlNode>("statesConnectBtn");
            _mmConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("mmConnectBtn");
            _odConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("odConnectBtn");
            _vkConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("vkConnectBtn");
            _connectBtn = _statesConnectBtn.FindById<ControlNode>("ConnectBtn");
            _btn_MM = _mmConnectBtn.FindById<ButtonNode>("btn_MM");
            _btn_OD = _odConnectBtn.FindById<ButtonNode>("btn_OD");
            _btn_VK = _vkConnectBtn.FindById<ButtonNode>("btn_VK");
            _fbConnectBtn = _connectBtn.FindById<ContainerNode>("fbConnectBtn");
            _appleConnectBtn = _connectBtn.FindById<ContainerNode>("appleConnectBtn");
            _btn_FB = _fbConnectBtn.FindById<ButtonNode>("btn_FB");
            _btn_AP = _appleConnectBtn.FindById<ButtonNode>("btn_AP");
            _txtSignInFB = _btn_FB.FindById<BitmapTextNode>("txtSignInFB");
            _signInAppleTxt = _btn_AP.FindById<BitmapTextNode>("signInAppleTxt");
            base.InitializeComponents();
        }
    }
}
