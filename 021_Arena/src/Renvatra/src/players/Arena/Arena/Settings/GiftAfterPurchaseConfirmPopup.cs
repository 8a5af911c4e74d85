/*
 * Shows a confirmation popup and reports the user's choice as a ResultType. The confirm button
 * closes it with Disable, while the cancel button, the close button and the back button all close
 * it with Cancel. InitializeComponents looks up the text and button nodes by their scene ids, and
 * the constructor then wires the three button clicks to DoClose. The public Up and hover methods
 * pass named events on to each button's state machine and do nothing else.
 */
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using Evtero.Content;

namespace BRITEVEX.Arena.Arena.Settings
{
    [SceneResource(@"Popups/CommonPopups/sceneGiftCardsTurningOffPopup@.object",
        ScreenConstructor.ForPopup,
        Hierarchy = SceneVersion.Base)]
    public class GiftAfterPurchaseConfirmPopup : PopupV3<GiftAfterPurchaseConfirmPopup.ResultType>
    {
        /// <summary>
        /// This is the value handed to DoClose: only the confirm button gives Disable, and every
        /// other way out gives Cancel.
        /// </summary>
        public enum ResultType
        {
            Cancel,
            Disable
        }

        #pragma warning disable 0169
        #pragma warning disable 8632
        
        public BitmapTextNode _giftCardsTurningOffLine4Txt;
        public MultilineBitmapTextNode _giftCardsTurningOffLineTxt;
        public ButtonNode _cancelBtn;
        public ButtonNode _confirmBtn;
        public ButtonNode _closeBtn;
        public BitmapTextNode _cancelBtnBtnName;
        public BitmapTextNode _confirmBtnBtnName;
        
        #pragma warning restore 0169
        #pragma warning restore 8632
        
        /// <summary>
        /// The body subscribes to the button fields, so it depends on InitializeComponents having
        /// filled them before it runs; otherwise the subscriptions would hit null fields.
        /// </summary>
        public GiftAfterPurchaseConfirmPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            _cancelBtn.Clicked += CloseWithCancel;
            _closeBtn.Clicked += CloseWithCancel;
            _confirmBtn.Clicked += CloseWithDisabling;
        }

        private void CloseWithCancel()
        {
            DoClose(ResultType.Cancel);
        }

        private void CloseWithDisabling()
        {
            DoClose(ResultType.Disable);
        }

        /// <summary>
        /// The device back button acts like the cancel and close buttons, so leaving by back never
        /// yields Disable.
        /// </summary>
        protected override void OnBackButton()
        {
            DoClose(ResultType.Cancel);
        }

        /// <summary>
        /// These forward hover and release events to the buttons' state machines by name, so each
        /// string must match a state-machine event defined in the scene resource.
        /// </summary>
        public void CancelBtn_NoSoundHover() { _cancelBtn.PostStateMachineEvent("noSoundHover"); }
        public void CancelBtn_YesSoundHover() { _cancelBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CancelBtn_Up() { _cancelBtn.PostStateMachineEvent("up"); }
        public void ConfirmBtn_NoSoundHover() { _confirmBtn.PostStateMachineEvent("noSoundHover"); }
        public void ConfirmBtn_YesSoundHover() { _confirmBtn.PostStateMachineEvent("yesSoundHover"); }
        public void ConfirmBtn_Up() { _confirmBtn.PostStateMachineEvent("up"); }
        public void CloseBtn_NoSoundHover() { _closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() { _closeBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CloseBtn_Up() { _closeBtn.PostStateMachineEvent("up"); }

        /// <summary>
        /// Nodes are found by id in the loaded scene. The two label nodes are searched inside their
        /// own buttons, so the buttons must be found first. base.InitializeComponents runs last,
        /// after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
             _giftCardsTurningOffLine4Txt = _sceneObject.FindById<BitmapTextNode>("giftCardsTurningOffLine4Txt");
             _giftCardsTurningOffLineTxt = _sceneObject.FindById<MultilineBitmapTextNode>("giftCardsTurningOffLineTxt");
             _cancelBtn = _sceneObject.FindById<ButtonNode>("cancelBtn");
             _confirmBtn = _sceneObject.FindById<ButtonNode>("confirmBtn");
             _closeBtn = _sceneObject.FindById<ButtonNode>("closeBtn");
             _cancelBtnBtnName = _cancelBtn.FindById<BitmapTextNode>("cancelBtnBtnName");
             _confirmBtnBtnName = _confirmBtn.FindById<BitmapTextNode>("confirmBtnBtnName");
             base.InitializeComponents();
        }
    }
}
