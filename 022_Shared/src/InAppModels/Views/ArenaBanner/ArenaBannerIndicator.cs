/*
 * Displays a lobby arena-banner indicator as one of two nodes, an "off" button or an "on" control,
 * and Highlight switches which one is visible. InitializeComponents resolves both nodes from the
 * scene root. The constructor starts the indicator unhighlighted. Animation callbacks forward
 * hover and release events to the off button's state machine.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.SceneResources;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.InApp.Views.ArenaBanner
{
    [SceneResource("Lobby/sceneArenaBannerIndicator.object", ScreenConstructor.SharedCM, SceneVersion.RevisedAA)]
    public class ArenaBannerIndicator : UIControlV3
    {
        #region [Scene Instance]

        public ButtonNode _indicator_off;
        public ControlNode _indicator_on;

        #endregion

        #region Public methods

        public void Highlight(bool highlight)
        {
            // The two visibilities are always set as complements, so Highlight(true) shows only
            // _indicator_on and Highlight(false) shows only _indicator_off.
            _indicator_off.Visible = !highlight;
            _indicator_on.Visible = highlight;
        }

        #endregion

        #region Constructors

        public ArenaBannerIndicator(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Requires both fields to be resolved by the time the base constructor returns, or
            // this call would touch unassigned nodes.
            Highlight(false);
        }

        #endregion

        #region Animation event handlers

        public void Indicator_off_NoSoundHover()
        {
            _indicator_off.PostStateMachineEvent("noSoundHover");
        }
        public void Indicator_off_YesSoundHover()
        {
            _indicator_off.PostStateMachineEvent("yesSoundHover");
        }
        public void Indicator_off_Up()
        {
            _indicator_off.PostStateMachineEvent("up");
        }

        #endregion
        protected override void InitializeComponents()
        {
            _indicator_off = _sceneObject.FindById<ButtonNode>("Indicator_off");
            _indicator_on = _sceneObject.FindById<ControlNode>("Indicator_on");
            base.InitializeComponents();
        }
    }
}
