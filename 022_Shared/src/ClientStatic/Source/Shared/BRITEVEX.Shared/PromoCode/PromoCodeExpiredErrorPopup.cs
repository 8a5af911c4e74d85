/*
 * A popup scene shown for an expired promo code, with an OK button and a close button that both
 * close it. InitializeComponents finds both buttons by id, and the constructor registers both with
 * HandleCloseButton. The public hover and release handlers send state machine events to the
 * matching button.
 */
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Content;

namespace BRITEVEX.Shared.PromoCode.UI
{
    [SceneResource("Popups/Promocode/scenePromocodeExpired@.object", ScreenConstructor.SharedCM)]
    public class PromoCodeExpiredErrorPopup : PopupV3<Unit>
    {
        public ButtonNode _okBtn;
        public ButtonNode _closeBtn;

        public PromoCodeExpiredErrorPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            // Both fields must already be assigned at this point, or null is passed.
            // InitializeComponents is the only place in this class that assigns them.
            HandleCloseButton(_closeBtn);
            HandleCloseButton(_okBtn);
        }

        /// <summary>
        /// The hover and release handlers for the two buttons differ only in the target button and
        /// the event name they post.
        /// </summary>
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
            // Both buttons are found before the base initialisation runs.
            _okBtn = _sceneObject.FindById<ButtonNode>("OkBtn");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }
}
