/*
 * A full-screen popup scene asking the user to allow a download, an update or a permission.
 * InitializeComponents finds the named nodes by id. The constructor body then uses _mainButton and
 * _closeBtn, so those lookups must already have run. The main button closes the popup with
 * Unit.Nothing, and the close button is handed to the base class. The With methods set up one of
 * three variants: a download-size prompt without a close button, an app-update prompt, or a
 * permission prompt. The remaining public methods post named events to the buttons' state
 * machines.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.V3.TempContainer;
using SYDENOR.Common.View;
using SM.ConfirmationDialog.Api.Infra;
using SM.Frames.API.Frames;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.AssetsPermissions.View
{
    [SceneResource("Popups/sceneAssetsRequired@.object", ScreenConstructor.FullScreen, SceneVersion.V_1)]
    public class AssetsRequiredPopup : PopupV3<Unit>
    {
        /// <summary>
        /// Filled from scene ids in InitializeComponents. _buttonColor and _btnName are searched
        /// inside the main button, not the whole scene.
        /// </summary>
        public ButtonNode _mainButton;
        public BitmapTextNode _line2Txt;
        public MultilineBitmapTextNode _line1Txt;
        public BitmapTextNode _titleText;
        public ButtonNode _closeBtn;
        public ControlNode _buttonColor;
        public BitmapTextNode _btnName;

        public AssetsRequiredPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node,
            contentManager)
        {
            // The only path in this class that completes the popup with a result, which the caller
            // treats as consent.
            _mainButton.Clicked += OnAllowDownload;
            HandleCloseButton(_closeBtn);
        }

        public AssetsRequiredPopup WithDownloadSize(int mb)
        {
            // Download variant: the close button is hidden and OnBackButton does nothing, so among
            // this class's own handlers only the main button closes it.
            _closeBtn.Visible = false;
            // The megabyte count fills the first placeholder of the localized format string, for
            // example 120 for 120 MB.
            _line2Txt.TextLineRenderer.Text = string.Format(AppResources.DownloadingToYourDevice, mb);
            return this;
        }

        public AssetsRequiredPopup WithAppUpdate()
        {
            _closeBtn.Visible = true;
            _titleText.TextLineRenderer.Text = AppResources.Popups_title_UpdateApplication;
            _btnName.TextLineRenderer.Text = AppResources.Popups_btnName_Update;
            // The update and permission variants hide the size line and show the close button, and
            // only these two variants replace the title and button texts.
            _line2Txt.Visible = false;
            _line1Txt.TextBlockRenderer.Text = AppResources.Popups_line_NewUpdateAvailable;
            return this;
        }

        public AssetsRequiredPopup WithPermission()
        {
            _closeBtn.Visible = true;
            _titleText.TextLineRenderer.Text = AppResources.Popups_title_StayUpdated;
            _btnName.TextLineRenderer.Text = AppResources.Popups_btnName_DoItNow;
            _line2Txt.Visible = false;
            _line1Txt.TextBlockRenderer.Text = AppResources.Popups_line_AcceptInstallSettings;
            return this;
        }

        private void OnAllowDownload()
        {
            // Detached before closing so that repeated clicks cannot call DoClose a second time.
            _mainButton.Clicked -= OnAllowDownload;
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Left empty so the device back button does not dismiss this popup.
        /// </summary>
        protected override void OnBackButton()
        {
        }

        public void MainButton_NoSoundHover()
        {
            // The event name strings must match the names the scene's state machines expect; a
            // mismatch is not checked here.
            _mainButton.PostStateMachineEvent("noSoundHover");
        }

        public void MainButton_YesSoundHover()
        {
            _mainButton.PostStateMachineEvent("yesSoundHover");
        }

        public void MainButton_Up()
        {
            _mainButton.PostStateMachineEvent("up");
        }

        public void ButtonColor_Red()
        {
            _buttonColor.PostStateMachineEvent("red");
        }

        public void ButtonColor_Green()
        {
            _buttonColor.PostStateMachineEvent("green");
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

        protected override void InitializeComponents()
        {
            _mainButton = _sceneObject.FindById<ButtonNode>("MainButton");
            _line2Txt = _sceneObject.FindById<BitmapTextNode>("Line2Txt");
            _line1Txt = _sceneObject.FindById<MultilineBitmapTextNode>("Line1Txt");
            _titleText = _sceneObject.FindById<BitmapTextNode>("TitleText");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _buttonColor = _mainButton.FindById<ControlNode>("ButtonColor");
            _btnName = _mainButton.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
