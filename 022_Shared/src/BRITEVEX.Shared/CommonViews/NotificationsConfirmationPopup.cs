/*
 * Shows a notifications confirmation popup with an OK button and a close button.
 * InitializeComponents finds the scene nodes. The constructor then copies the text shown by the
 * txt_OK node onto the OK button's label and makes the OK button close the popup with
 * Unit.Nothing. The remaining methods post named state-machine events to the close button, the OK
 * button and the OK button's ButtonColor child.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using ContentSystem.Scenes;
using Evtero.Ext.Utils;
using Unit = Evtero.Unit;

namespace BRITEVEX.CommonViews.Popups
#line 9 "CommonViews\Popups\NotificationsConfirmationPopup.cs"
{
    [SceneResource("Popups/CommonPopups/sceneRenvatraNotificationPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class NotificationsConfirmationPopup : PopupV3<Unit>
#line 11 "CommonViews\Popups\NotificationsConfirmationPopup.cs"
    {
        public ButtonNode _closeBtn;
        public ButtonNode _okBtn;
        public ControlNode _texts;
        public MultilineBitmapTextNode _renvatraNotificationLineTxt;
        public ControlNode _buttonColor;
        public BitmapTextNode _okBtnBtnName;
        public BitmapTextNode _txt_OK;
        public NotificationsConfirmationPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
#line 18 "CommonViews\Popups\NotificationsConfirmationPopup.cs"
        {
            // The button label comes from the scene's own txt_OK text through TxtOKText. It is
            // copied once here and is not kept in sync with later changes to that node.
            _okBtnBtnName.TextLineRenderer.Text = TxtOKText;
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
            HandleCloseButton(_closeBtn);
        }

        public void CloseBtn_NoSoundHover() { _closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() { _closeBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CloseBtn_Up() { _closeBtn.PostStateMachineEvent("up"); }
        public void OkBtn_NoSoundHover() { _okBtn.PostStateMachineEvent("noSoundHover"); }
        public void OkBtn_YesSoundHover() { _okBtn.PostStateMachineEvent("yesSoundHover"); }
        public void OkBtn_Up() { _okBtn.PostStateMachineEvent("up"); }
        public void ButtonColor_Red() { _buttonColor.PostStateMachineEvent("red"); }
        public void ButtonColor_Green() { _buttonColor.PostStateMachineEvent("green"); }
        protected override void InitializeComponents() {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _okBtn = _sceneObject.FindById<ButtonNode>("OkBtn");
            _texts = _sceneObject.FindById<ControlNode>("texts");
            _renvatraNotificationLineTxt = _sceneObject.FindById<MultilineBitmapTextNode>("renvatraNotificationLineTxt");
            // ButtonColor and okBtnBtnName are looked up inside _okBtn, and txt_OK inside _texts,
            // so both parents must be assigned before these lines.
            _buttonColor = _okBtn.FindById<ControlNode>("ButtonColor");
            _okBtnBtnName = _okBtn.FindById<BitmapTextNode>("okBtnBtnName");
            _txt_OK = _texts.FindById<BitmapTextNode>("txt_OK");
            base.InitializeComponents();
        }
        /// <summary>
        /// Reads the node's visible text on each access rather than caching it.
        /// </summary>
        public string TxtOKText => _txt_OK.GetVisualText();
    }
}
