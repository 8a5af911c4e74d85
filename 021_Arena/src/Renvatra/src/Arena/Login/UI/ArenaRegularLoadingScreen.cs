/*
 * Loading screen view bound to a scene resource. Its child nodes are looked up by id in
 * InitializeComponents and driven by posting state-machine events. SetBackgroundNode centres a
 * supplied background on the scene object and hides the default one. When the fake-progress
 * animation type is set, Show activates the progress states and animates the bar from 0 to 1 over
 * a fixed time on the game's frame pulse. Deinitialization cancels a token that the progress
 * callback checks before writing, then disposes the animator.
 */
using System.Threading;
using ContentSystem;
using Core;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SM.Segmentation;

namespace BRITEVEX.Arena.Login.UI
{
    using Game = Evtero.Game;
    [SceneResource("Login/sceneLoading@.object")]
    public class ArenaRegularLoadingScreen : UIControlV3, ILoadingScreen
    {
        public LoadingScreenAnimationType ScreenAnimationType { get; set; }

        public ArenaRegularLoadingScreen(ContainerNode rootNode, Evtero.Content.IHierarchicContentManager contentManager, Game game)
            : base(rootNode, contentManager)
        {
            _game = game;
            _cancellationTokenSource = new CancellationTokenSource();

        }
        /// <summary>
        /// Puts the background's origin at its own centre and its position at the scene object's
        /// centre, so the two centres coincide. Example: a 2000×1000 background in a 1000×600 scene
        /// gets origin (1000,500) and position (500,300).
        /// </summary>
        public void SetBackgroundNode(AbstractNode background)
        {
            var bgWidth = background.BoundingRect.Width / 2;
            var bgHeight = background.BoundingRect.Height / 2;
            var SoWidth = _sceneObject.BoundingRect.Width / 2;
            var SoHeight = _sceneObject.BoundingRect.Height / 2;
            background.TransformModel.Origin = new Evtero.Vector2D(bgWidth, bgHeight);
            background.TransformModel.Position = new Evtero.Vector2D(SoWidth, SoHeight);
            var scene = _sceneObject;
            if (scene != null)
            {
                _bgDefault.Hidden = true;
                scene.AddChild(background);
            }
        }
          public void Show()
        {
            // With any other animation type nothing is animated and _progress stays null;
            // OnDeinitialize calls DisposeIfNotNull on it.
            if (ScreenAnimationType == LoadingScreenAnimationType.WithFakeProgress)
            {
                ProgressStates_Active();
                _progress = new ProgressAnimator(_game.FramePulse, 0, (value) =>
                {
                    // Ignores values once OnDeinitialize has cancelled the token, so the bar is
                    // not written during or after teardown.
                    if (_cancellationTokenSource.IsCancellationRequested)
                        return;
                    _progressBar.Numeric.Value = (float)value;
                }, anim: false);
                _progress.Animate(1, AnimTimeMs);
            }

        }
        protected override void OnDeinitialize()
        {
            // Cancellation comes before disposing the animator, so any callback arriving in
            // between already sees the token as cancelled.
            _cancellationTokenSource.Cancel();
            _progress.DisposeIfNotNull();
            base.OnDeinitialize();
        }

        public ContainerNode Node => this;

        private readonly Game _game;
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Duration handed to Animate for the 0-to-1 fake progress run.
        /// </summary>
        private const float AnimTimeMs = 3000f;
        private ProgressAnimator _progress;
        //UINODES
        public ControlNode _bgDefault;
        public ControlNode _progressStates;
        public ControlNode _preloader_placeholder;
        public ControlNode _txtContainer;
        public ControlNode _btnContainer;
        public ProgressBarNode _progressBar;
        public BitmapTextNode _txtDownload;
        public ButtonNode _btnCancel;
        public BitmapTextNode _txtPause;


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
        /// Lookups are nested. The progress bar, download text, cancel button and pause text are
        /// found inside nodes assigned just above, so the order of these lines matters.
        /// </summary>
        protected override void InitializeComponents()
        {
            _bgDefault = _sceneObject.FindById<ControlNode>("BgDefault");
            _progressStates = _sceneObject.FindById<ControlNode>("progressStates");
            _preloader_placeholder = _sceneObject.FindById<ControlNode>("preloader_placeholder");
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
