/*
 * Binds a UserInfoModel to a settings list row built from a V3 scene resource and passes sign-out
 * clicks on to the model. InitializeComponents finds the child nodes by id, and the constructor
 * wires the sign-out button and sets its label. SetData stores the model and resets the row to its
 * logout layout, with the man icon and an empty name. Each public helper sends one named event to
 * a node's state machine to switch that node's visual state.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.TextResources;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Arena.Arena.Settings.View.ListItem
{
    [SceneResource("Popups/sceneContainerLoginItem.object", ScreenConstructor.UIV3Fixed, ContentSystem.Scenes.SceneVersion.V3)]
    public class WebUserInfoListItem : ScrollItemNode, IDataView<UserInfoModel>
    {
        /// <summary>
        /// Set by SetData and read on every sign-out click; it is null until SetData runs.
        /// </summary>
        private UserInfoModel _userInfoModel;
        
        public ControlNode _modeElement;
        public ControlNode _defaultIcon;
        public ContainerNode _userAva;
        public ButtonNode _signOutBtn;
        public TtfTextNode _nameTxt;
        public ContainerNode _connectBtnPlaceholder;
        public BitmapTextNode _loginTxt;
        public BitmapTextNode _loginSmallTxt;
        public BitmapTextNode _btnName;
    
        /// <summary>
        /// Uses _signOutBtn and _btnName, so InitializeComponents must already have found them
        /// before this body runs.
        /// </summary>
        public WebUserInfoListItem(AbstractNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            _signOutBtn.Clicked += OnLogoutBtnClicked;
            _btnName.TextLineRenderer.Text = AppResources.Popups_sceneSettingsContent_signOutBtnBtnName_SingOut;
        }

        private void OnLogoutBtnClicked()
        {
            // Needs SetData to have run first, because _userInfoModel is null until then.
            _userInfoModel.FireLogout();
        }

        /// <summary>
        /// tag is ignored; each call resets the mode, icon and name text, so a reused row keeps
        /// nothing from its previous model.
        /// </summary>
        public void SetData(UserInfoModel model, int tag)
        {
            _userInfoModel = model;
            ModeElement_ShowLogout();
            DefaultIcon_ShowManIcon();
            _nameTxt.TextLineRenderer.Text = string.Empty;
        }

        public void ModeElement_ShowLogout()
        {
            // The event string must match an event defined in the scene's state machine for that
            // node; the same holds for every helper below.
            _modeElement.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("ShowLogout"));
        }

        public void ModeElement_ShowLogin()
        {
            _modeElement.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("ShowLogin"));
        }

        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("ShowManIcon"));
        }

        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("ShowWomanIcon"));
        }

        public void SignOutBtn_NoSoundHover()
        {
            _signOutBtn.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("noSoundHover"));
        }

        public void SignOutBtn_YesSoundHover()
        {
            _signOutBtn.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("yesSoundHover"));
        }

        public void SignOutBtn_Up()
        {
            _signOutBtn.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("up"));
        }

        protected override void InitializeComponents()
        {
            // Order matters: most nodes are searched for under ModeElement, and BtnName under
            // SignOutBtn, so each parent must be found before its children.
            _modeElement = _sceneObject.FindById<ControlNode>("ModeElement");
            _defaultIcon = _modeElement.FindById<ControlNode>("DefaultIcon");
            _userAva = _modeElement.FindById<ContainerNode>("UserAva");
            _signOutBtn = _modeElement.FindById<ButtonNode>("SignOutBtn");
            _nameTxt = _modeElement.FindById<TtfTextNode>("NameTxt");
            _connectBtnPlaceholder = _modeElement.FindById<ContainerNode>("ConnectBtnPlaceholder");
            _loginTxt = _modeElement.FindById<BitmapTextNode>("LoginTxt");
            _loginSmallTxt = _modeElement.FindById<BitmapTextNode>("LoginSmallTxt");
            _btnName = _signOutBtn.FindById<BitmapTextNode>("BtnName");
            
            base.InitializeComponents();
        }
    }
}
