/*
 * Popup view for the Journey bonus. It shows a web-loaded image inside the scene's content area
 * and closes with Unit.Nothing when the collect button is pressed. InitializeComponents resolves
 * the scene nodes by id, and the constructor then attaches the image node and button handlers to
 * them.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using Evtero;

namespace BRITEVEX.Shared.Journey.View
{
    /// <summary>
    /// Binds the class to its scene object file, which must contain the MainSize, ContentArea and
    /// CollectBtn nodes, plus BtnName inside CollectBtn.
    /// </summary>
    [SceneResource(
        "Popups/Journey/sceneInappJourney(root).object",
        ScreenConstructor.SharedCM,
        ContentSystem.Scenes.SceneVersion.V1)]
    public class JourneyPopup : PopupV3<Unit>
    {
        /// <summary>
        /// Created once per popup and placed under ContentArea. SetURL only changes its Url.
        /// </summary>
        private readonly WebImageNode _imageObject;

        public ProjectionBoundsNode _mainSize;
        public RasterizerNode       _contentArea;
        public ButtonNode           _collectBtn;
        public BitmapTextNode       _btnName;

        /// <summary>
        /// The body uses _contentArea and _collectBtn, so both must already be set by the time it
        /// runs; InitializeComponents is where they are looked up.
        /// </summary>
        public JourneyPopup(ContainerNode node, IHierarchicContentManager contentManager, WebImageLoader webImageLoader)
            : base(node, contentManager)
        {
            _imageObject = new WebImageNode(Game, webImageLoader, false);
            _contentArea.AddChild(_imageObject);

            _collectBtn.Clicked += OnOkClick;

            // The collect button is also registered as the popup's close button, in addition to
            // the explicit Clicked handler above.
            HandleCloseButton(_collectBtn);
        }

        private void OnOkClick()
        {
            DoClose(Unit.Nothing);
        }

        public void SetURL(string path)
        {
            _imageObject.Url = path;
        }

        /// <summary>
        /// Each of these methods posts a named event to the button's state machine.
        /// </summary>
        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CollectBtn_Up()
        {
            _collectBtn.PostStateMachineEvent("up");
        }

        protected override void InitializeComponents()
        {
            _mainSize    = _sceneObject.FindById<ProjectionBoundsNode>("MainSize");
            _contentArea = _sceneObject.FindById<RasterizerNode>("ContentArea");
            _collectBtn  = _sceneObject.FindById<ButtonNode>("CollectBtn");
            // BtnName is searched inside the button rather than the whole scene.
            _btnName     = _collectBtn.FindById<BitmapTextNode>("BtnName");

            // The base call comes after the lookups, so the fields are set before the base
            // initialization runs.
            base.InitializeComponents();
        }
    }

}
