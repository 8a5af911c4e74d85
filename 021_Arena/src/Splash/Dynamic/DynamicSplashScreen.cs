/*
 * Splash view with a progress bar, a remaining-download-size text and a cancel button. Each part
 * is shown or hidden by posting named state-machine events ("show", "default", "active", "hide",
 * "up") to its container node. The constructor centres an external background inside the scene and
 * forwards cancel clicks through CancelButtonClicked. The child nodes are found by id in
 * InitializeComponents. The constructor uses _btnCancel right after the base constructor, so those
 * lookups must already have run by then.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Splash.Dynamic
{
    [SceneResource("Login/DynamicSplash/sceneLoading@.object", ScreenConstructor.RootNode)]
    public class DynamicSplashScreen : UIControlV3, ISplashScreenView
    {
        private readonly AbstractNode _background;
        /// <summary>
        /// Starts with a no-op handler, so a click with no subscribers does nothing.
        /// </summary>
        public event System.Action CancelButtonClicked = () => { };

        public ControlNode _preloader_placeholder;
        public ControlNode _progressStates;
        public ControlNode _txtContainer;
        public ControlNode _btnContainer;

        public ProgressBarNode _progressBar;
        public BitmapTextNode _txtDownload;
        public ButtonNode _btnCancel;
        public BitmapTextNode _txtPause;

        public DynamicSplashScreen(ContainerNode rootNode, IHierarchicContentManager contentManager, AbstractNode background) : base(rootNode, contentManager)
        {
            _background = background;
            AddBackground(background);
            _btnCancel.Clicked += () =>
            {
                CancelButtonClicked.Invoke();
            };
        }

        /// <summary>
        /// Centres the background by setting its origin to its own centre and its position to the
        /// scene's centre. For example, a 200x100 background in a 1000x800 scene gets origin
        /// (100,50) and position (500,400).
        /// </summary>
        private void AddBackground(AbstractNode background)
        {
            var backgroundHwidth = background.BoundingRect.Width / 2;
            var backgroundHeight = background.BoundingRect.Height / 2;
            var hWidth = _sceneObject.BoundingRect.Width / 2;
            var hHeight = _sceneObject.BoundingRect.Height / 2;
            background.TransformModel.Origin = new Evtero.Vector2D(backgroundHwidth, backgroundHeight);
            background.TransformModel.Position = new Evtero.Vector2D(hWidth, hHeight);

            _sceneObject.AddChild(background);
        }

        public AbstractNode AsNode => this;

        /// <summary>
        /// Posts "active" on every update so the progress states are visible; the double value is
        /// narrowed to float for the bar.
        /// </summary>
        public void UpdateProgress(double progressValue)
        {
            ProgressStates_Active();
            _progressBar.Numeric.Value = (float)progressValue;
        }

        public void ShowCancelDownloadButton()
        {
            BtnContainer_Show();
        }

        public void ShowRemainingDownloadSizeText(int megabytes)
        {
            TxtContainer_Show();
            _txtDownload.TextLineRenderer.Text = megabytes.ToCommaSeparatedString();
        }

        /// <summary>
        /// The "default" state is the hidden state for both containers.
        /// </summary>
        public void HideCancelDownloadButton()
        {
            BtnContainer_Default();
        }

        public void HideRemainingDownloadSizeText()
        {
            TxtContainer_Default();
        }

        /// <summary>
        /// Only detaches the background; disposing it is left to the splash screen that supplied
        /// it.
        /// </summary>
        public void Remove()
        {
            _sceneObject.RemoveChild(_background);
        }

        public void ProgressStates_Hide()
        {
            _progressStates.PostStateMachineEvent("hide");
        }

        public void ProgressStates_Active()
        {
            _progressStates.PostStateMachineEvent("active");
        }

        public void TxtContainer_Default()
        {
            _txtContainer.PostStateMachineEvent("default");
        }

        public void TxtContainer_Show()
        {
            _txtContainer.PostStateMachineEvent("show");
        }

        public void BtnContainer_Default()
        {
            _btnContainer.PostStateMachineEvent("default");
        }

        public void BtnContainer_Show()
        {
            _btnContainer.PostStateMachineEvent("show");
        }

        public void BtnCancel_Up()
        {
            _btnCancel.PostStateMachineEvent("up");
        }

        /// <summary>
        /// Containers are looked up first because the bar, texts and button are searched inside
        /// them; the base initialization runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _preloader_placeholder = _sceneObject.FindById<ControlNode>("preloader_placeholder");
            _progressStates = _sceneObject.FindById<ControlNode>("progressStates");
            _txtContainer = _sceneObject.FindById<ControlNode>("TxtContainer");
            _btnContainer = _sceneObject.FindById<ControlNode>("BtnContainer");

            _progressBar = _progressStates.FindById<ProgressBarNode>("progressBar");
            _txtDownload = _txtContainer.FindById<BitmapTextNode>("TxtDownload");
            _btnCancel = _btnContainer.FindById<ButtonNode>("BtnCancel");
            _txtPause = _btnCancel.FindById<BitmapTextNode>("txtPause");
            base.InitializeComponents();
        }
    }
}
