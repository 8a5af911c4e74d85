/*
 * Loading screen control bound to the Login/sceneLoading scene. It looks up its scene nodes in
 * InitializeComponents, puts a RegularLoadingIndicator into the preloader placeholder, and exposes
 * methods that push named state events to the text container, button container and cancel button.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using ContentSystem.Scenes;
using Evtero.Events;
using BRITEVEX.CommonViews.Overlays;

namespace BRITEVEX.Arena.Login.UI
{
    [SceneResource("Login/sceneLoading@.object", ScreenConstructor.CustomControlV3, SceneVersion.V3)]
    public class ArenaLoadingScreen : UIControlV3, ILoadingScreen
    {
        public LoadingScreenAnimationType ScreenAnimationType { private get; set; }

        /// <summary>
        /// Uses _preloader_placeholder, which only InitializeComponents assigns, so the base
        /// constructor must already have run that lookup.
        /// </summary>
        public ArenaLoadingScreen(ContainerNode rootNode, IHierarchicContentManager contentManager,
            UIFactory uiFactory)
            : base(rootNode, contentManager)
        {
            var loading = uiFactory.CreateAndInitialize<RegularLoadingIndicator>();
            _preloader_placeholder.AddChild(loading);
        }

        public void Show()
        {
        }

        /// <summary>
        /// The control itself serves as the ILoadingScreen node.
        /// </summary>
        public ContainerNode Node => this;

        // StateMachine setters

        public void TxtContainer_Default()
            => _txtContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));

        /// <summary>
        /// Each setter sends a fixed event string to a node's state machine; the scene's state
        /// machine has to know that name for it to take effect.
        /// </summary>
        public void TxtContainer_Show()
            => _txtContainer.StateMachine.SendEvent(new ParamEvent<string>("show"));

        public void BtnContainer_Default()
            => _btnContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));

        public void BtnContainer_Show()
            => _btnContainer.StateMachine.SendEvent(new ParamEvent<string>("show"));

        public void BtnCancel_Up()
            => _btnCancel.StateMachine.SendEvent(new ParamEvent<string>("up"));

        // Scene Resources

        public ControlNode _bgDefault;
        public ScreenAlignmentNode _progressBar;
        public ControlNode _preloader_placeholder;
        public ControlNode _txtContainer;
        public ControlNode _btnContainer;
        public BitmapTextNode _txtDownload;
        public ButtonNode _btnCancel;
        /// <summary>
        /// Lookup order matters: TxtDownload and BtnCancel are searched inside their containers, so
        /// the containers are found first, and the base call comes after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _bgDefault = _sceneObject.FindById<ControlNode>("BgDefault");
            _progressBar = _sceneObject.FindById<ScreenAlignmentNode>("ProgressBar");
            _preloader_placeholder = _sceneObject.FindById<ControlNode>("preloader_placeholder");
            _txtContainer = _sceneObject.FindById<ControlNode>("TxtContainer");
            _btnContainer = _sceneObject.FindById<ControlNode>("BtnContainer");
            _txtDownload = _txtContainer.FindById<BitmapTextNode>("TxtDownload");
            _btnCancel = _btnContainer.FindById<ButtonNode>("BtnCancel");
            base.InitializeComponents();
        }
    }
}
