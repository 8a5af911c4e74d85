/*
 * Shows the tutorial popup after a gift purchase. InitializeComponents finds the container, both
 * buttons and the button label by id. The constructor then puts the container into its "Show"
 * state and connects both buttons to closing the popup. The try-it-out button, the close button
 * and the back button all close the popup the same way, with Unit.Nothing as the result. The
 * public state methods send named events to the state machines of the container and the buttons.
 */
using Core.Annotations;
using Core.Utils;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared
{
    [SceneResource("GiftAfterPurchaseTutorial/sceneGiftAfterPurchaseTutorial@.object", ScreenConstructor.Code)]
    public class GiftAfterPurchaseTutorialPopup : PopupV3<Unit>
    {
        public ControlNode _container;
        public ButtonNode _tryItOutBtn;
        public ButtonNode _closeBtn;
        public BitmapTextNode _btnName;

        public GiftAfterPurchaseTutorialPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            // The constructor body uses _container and both buttons, so InitializeComponents must
            // already have filled these fields before this line runs.
            Container_Show();

            _tryItOutBtn.Clicked += ClosePopup;
            _closeBtn.Clicked += ClosePopup;
        }

        private void ClosePopup()
        {
            DoClose(Unit.Nothing);
        }

        protected override void OnBackButton()
        {
            ClosePopup();
        }

        public void Container_Default()
        {
            // The event name is a plain string and must match the state name in the scene exactly,
            // including case: "default" here, "Show" below.
            _container.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
        
        public void Container_Show()
        {
            _container.StateMachine.SendEvent(new ParamEvent<string>("Show"));
        }
        
        public void TryItOutBtn_NoSoundHover()
        {
            _tryItOutBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }
        
        public void TryItOutBtn_YesSoundHover()
        {
            _tryItOutBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }
        
        public void TryItOutBtn_Up()
        {
            _tryItOutBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        
        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }
        
        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }
        
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        protected override void InitializeComponents()
        {
            // The buttons and the label are looked up under the container instead of the scene
            // root, so they must be children of the "Container" node.
            _container = _sceneObject.FindById<ControlNode>("Container");
            _tryItOutBtn = _container.FindById<ButtonNode>("tryItOutBtn");
            _closeBtn = _container.FindById<ButtonNode>("CloseBtn");

            _btnName = _tryItOutBtn.FindById<BitmapTextNode>("BtnName");
             
            // The base initialization runs only after this popup's own nodes are found.
            base.InitializeComponents();
        }
    }
}
