/*
 * Error-style popup from a shared scene that closes with no result when either the OK or the close
 * button is clicked. InitializeComponents finds both buttons, the message text and the OK button's
 * label by id. The constructor then hooks both buttons to DoClose, relying on those fields having
 * been set. The other public methods each post a hover or up event to one button's state machine.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.MysteryGift.Popup
{
    [SceneResource("MysteryGift/Popups/sceneErrorPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V11)]
    public class MysteryGiftTryLaterPopup : PopupV3<Unit>
    {
        public ButtonNode _okBtn;
        public MultilineBitmapTextNode _messageText;
        public ButtonNode _closeBtn;
        public BitmapTextNode _btnName;

        public MysteryGiftTryLaterPopup(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)

        {
            // Both buttons close with the same Unit.Nothing result, so the caller cannot tell
            // which one was pressed.
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
            _closeBtn.Clicked += () => DoClose(Unit.Nothing);
        }


        public void OkBtn_NoSoundHover()
        {
            _okBtn.PostStateMachineEvent("noSoundHover");
        }


        public void OkBtn_YesSoundHover()
        {
            _okBtn.PostStateMachineEvent("yesSoundHover");
        }


        public void OkBtn_Up()
        {
            _okBtn.PostStateMachineEvent("up");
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
            _okBtn = _sceneObject.FindById<ButtonNode>("OkBtn");
            _messageText = _sceneObject.FindById<MultilineBitmapTextNode>("MessageText");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            // The label is looked up under the OK button, not the scene root.
            _btnName = _okBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
