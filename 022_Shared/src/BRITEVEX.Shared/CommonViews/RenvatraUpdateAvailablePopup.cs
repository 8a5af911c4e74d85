/*
 * Configures one update popup for four cases: optional update, mandatory update, kill switch and
 * self update. UpdateAvailablePopupConfig gathers the title, body and button text for each case
 * from two text resource sources, and the popup receives it through its constructor. Callers pick
 * a case with one of the As methods, which sets the three texts and whether the close button is
 * hidden. OnShow then reads that hidden flag to decide whether to unregister the popup from the
 * navigation stack. In every case the open button closes the popup.
 */
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using Evtero.Scene.V3.Layout;
using Evtero.Components;
using Evtero.Renderers;
using Evtero.Content;
using Unit = Evtero.Unit;

namespace BRITEVEX.CommonViews.Popups
#line 12 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
{
    /// <summary>
    /// Holds the texts for each case, read once from the resources in the constructor. The
    /// optional, kill switch and self update cases share the same title. The optional and self
    /// update cases also share the body, so they differ only in the button text.
    /// </summary>
    public class UpdateAvailablePopupConfig
#line 13 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
    {
        public readonly string OptionalUpdateTitle;
        public readonly string OptionalUpdateBody;
        public readonly string OptionalUpdateButton;

        public readonly string MandatoryUpdateTitle;
        public readonly string MandatoryUpdateBody;
        public readonly string MandatoryUpdateButton;

        public readonly string KillSwitchTitle;
        public readonly string KillSwitchFormat;
        public readonly string KillSwitchButton;

        public readonly string SelfUpdateTitle;
        public readonly string SelfUpdateBody;
        public readonly string SelfUpdateButton;

        public UpdateAvailablePopupConfig(ICommonTextResources textResources, ICommonConfigTextResources configTextResources)
#line 29 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
        {
            OptionalUpdateTitle = textResources.UpdateApplicationTitle;
            OptionalUpdateBody = textResources.DoYouWantDownload;
            OptionalUpdateButton = textResources.OpenAppStoreButtonTxt;

            // Only the mandatory case reads from the config text resources; the other cases use
            // the common text resources.
            MandatoryUpdateTitle = configTextResources.ForceUpdateMsgTitle;
            MandatoryUpdateBody = configTextResources.ForceUpdateMsg;
            MandatoryUpdateButton = configTextResources.ForceUpdateMsgButtonTitle;

            KillSwitchTitle = textResources.UpdateApplicationTitle;
            // Stored as a format string; AsKillSwitch supplies the market name as argument 0.
            KillSwitchFormat = textResources.ApplicationIsNotSupportedMore;
            KillSwitchButton = textResources.OkButtonTxt;

            SelfUpdateTitle = textResources.UpdateApplicationTitle;
            SelfUpdateBody = textResources.DoYouWantDownload;
            SelfUpdateButton = textResources.DownloadButtonTxt;
        }
    }

    [SceneResource("Popups/LobbyPopups/sceneRenvatraUpdateAvailable@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Global", Justification = "Initializer assigns them.")]
    public class RenvatraUpdateAvailablePopup : PopupV3<Unit>
#line 53 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
    {
        readonly INavigationStack _navigationStack;

        readonly UpdateAvailablePopupConfig _popupConfig;
        public BitmapTextNode _titleTxt;
        public ControlNode _content;
        public ButtonNode _openBtn;
        public ControlNode _lucy;
        public ButtonNode _closeBtn;
        public MultilineBitmapTextNode _line1Txt;
        public BitmapTextNode _btnName;

        public RenvatraUpdateAvailablePopup(ContainerNode rootSceneObject, INavigationStack navigationStack, UpdateAvailablePopupConfig popupConfig, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager) {
            _navigationStack = navigationStack;

            _popupConfig = popupConfig;

            HandleCloseButton(_closeBtn);
            // In every case, including the kill switch, the open button just closes the popup with
            // Unit.Nothing.
            _openBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Each As method overwrites all three texts and the close button state, so the last one
        /// called decides the case. Call it before the popup is shown, because OnShow reads the
        /// close button state.
        /// </summary>
        public RenvatraUpdateAvailablePopup AsOptional()
#line 71 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
        {
            // Leaving the close button visible also keeps the popup registered in the navigation
            // stack when it is shown.
            _closeBtn.Hidden = false;

            _titleTxt.TextLineRenderer.Text = _popupConfig.OptionalUpdateTitle;
            _line1Txt.TextBlockRenderer.Text = _popupConfig.OptionalUpdateBody;
            _btnName.TextLineRenderer.Text = _popupConfig.OptionalUpdateButton;

            return this;
        }
        public RenvatraUpdateAvailablePopup AsMandatory()
#line 81 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
        {
            // Hiding the close button also makes OnShow unregister the popup from the navigation
            // stack.
            _closeBtn.Hidden = true;

            _titleTxt.TextLineRenderer.Text = _popupConfig.MandatoryUpdateTitle;
            _line1Txt.TextBlockRenderer.Text = _popupConfig.MandatoryUpdateBody;
            _btnName.TextLineRenderer.Text = _popupConfig.MandatoryUpdateButton;

            return this;
        }
        public RenvatraUpdateAvailablePopup AsKillSwitch(string marketName)
#line 91 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
        {
            _closeBtn.Hidden = true;

            _titleTxt.TextLineRenderer.Text = _popupConfig.KillSwitchTitle;
            // For example, with a format of "{0} is not supported" and the market name "Store",
            // the body reads "Store is not supported".
            _line1Txt.TextBlockRenderer.Text = string.Format(_popupConfig.KillSwitchFormat, marketName);
            _btnName.TextLineRenderer.Text = _popupConfig.KillSwitchButton;

            return this;
        }
        public RenvatraUpdateAvailablePopup AsSelfUpdate()
#line 101 "CommonViews\Popups\RenvatraUpdateAvailablePopup.cs"
        {
            _closeBtn.Hidden = false;

            _titleTxt.TextLineRenderer.Text = _popupConfig.SelfUpdateTitle;
            _line1Txt.TextBlockRenderer.Text = _popupConfig.SelfUpdateBody;
            _btnName.TextLineRenderer.Text = _popupConfig.SelfUpdateButton;

            return this;
        }

        /// <summary>
        /// The close button's hidden state is the only signal used here. Mandatory and kill switch
        /// popups are removed from the navigation stack, while optional and self update popups
        /// stay. If no As method was called, the scene's initial hidden state decides.
        /// </summary>
        public override void OnShow() {
            if (_closeBtn.Hidden) {
                _navigationStack.Unregister(this);
            }
        }

        public void Content_ShowFirstText() { _content.PostStateMachineEvent("ShowFirstText"); }
        public void Content_ShowSecondText() { _content.PostStateMachineEvent("ShowSecondText"); }
        public void OpenBtn_NoSoundHover() { _openBtn.PostStateMachineEvent("noSoundHover"); }
        public void OpenBtn_YesSoundHover() { _openBtn.PostStateMachineEvent("yesSoundHover"); }
        public void OpenBtn_Up() { _openBtn.PostStateMachineEvent("up"); }
        public void Lucy_Show() { _lucy.PostStateMachineEvent("show"); }
        public void Lucy_Hide() { _lucy.PostStateMachineEvent("hide"); }
        public void CloseBtn_NoSoundHover() { _closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() { _closeBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CloseBtn_Up() { _closeBtn.PostStateMachineEvent("up"); }
        protected override void InitializeComponents() {
            _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
            _content = _sceneObject.FindById<ControlNode>("Content");
            _openBtn = _sceneObject.FindById<ButtonNode>("OpenBtn");
            _lucy = _sceneObject.FindById<ControlNode>("lucy");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            // Line1Txt is searched under _content and BtnName under _openBtn, so those parents are
            // assigned first.
            _line1Txt = _content.FindById<MultilineBitmapTextNode>("Line1Txt");
            _btnName = _openBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
