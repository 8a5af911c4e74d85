/*
 * Popup that posts its show event on creation and, when its check-it button is clicked, posts the
 * hide event and then closes with no value.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.LevelUp.View
{
    [SceneResource("Popups/ReachLevel/sceneReachLevel.object", ScreenConstructor.SharedCM)]
    public class PaymentPageUpdatedPopup : PopupV3<Unit>
    {
        public ControlNode _reachLevel;
        public ButtonNode _btn_checkIt;

        /// <summary>
        /// Uses _reachLevel and _btn_checkIt, so InitializeComponents must have assigned them
        /// before this body runs.
        /// </summary>
        public PaymentPageUpdatedPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            ReachLevel_Show();
            _btn_checkIt.Clicked += OnCheckItButtonClicked;
        }

        private void OnCheckItButtonClicked()
        {
            ReachLevel_Hide();
            DoClose(Unit.Nothing);
        }

        public void ReachLevel_Hide()
        {
            _reachLevel.PostStateMachineEvent("hide");
        }

        public void ReachLevel_Show()
        {
            _reachLevel.PostStateMachineEvent("show");
        }

        public void Btn_checkIt_Up()
        {
            _btn_checkIt.PostStateMachineEvent("up");
        }

        /// <summary>
        /// reachLevel is found first because btn_checkIt is looked up inside it.
        /// </summary>
        protected override void InitializeComponents()
        {
            _reachLevel = _sceneObject.FindById<ControlNode>("reachLevel");
            _btn_checkIt = _reachLevel.FindById<ButtonNode>("btn_checkIt");
            base.InitializeComponents();
        }
    }
}
