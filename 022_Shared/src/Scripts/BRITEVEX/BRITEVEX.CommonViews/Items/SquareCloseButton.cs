/*
 * Wraps a scene-loaded square button control. InitializeComponents finds the child with Id
 * "CloseBtn" before base initialisation runs. Three methods post the state machine events
 * noSoundHover, yesSoundHover and up to that button.
 */
namespace BRITEVEX.CommonViews.Items
{
    using Evtero.Content;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using SYDENOR.Common.UI;
    using BRITEVEX.CommonViews;
    using Evtero.Ext;

    [SceneResource("Popups/LobbyPopups/sceneCloseButtonSquare.object", ScreenConstructor.SharedCM)]
    public class SquareCloseButton : UIControlV3
    {
        /// <summary>
        /// Stays null until InitializeComponents runs. Button and the three post methods depend on
        /// it.
        /// </summary>
        public ButtonNode _closeBtn;

        public SquareCloseButton(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
        }

        public ButtonNode Button => _closeBtn;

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
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }
}
