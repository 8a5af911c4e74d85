/*
 * Abstract scroll list item that shows a room separator scene and switches its look by posting
 * named state machine events to the SeparatorTypes node. The constructor body uses _separatorTypes
 * and _separatorRoot, which are assigned only in InitializeComponents. It therefore depends on the
 * base constructor having already called that method. Otherwise both fields would still be null
 * when the body runs.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView.V3;

namespace BRITEVEX.Shared.Machines.Views.GameIcon.V3
{
    [SceneResource("MachineBadges/sceneGameRoomSeparator.object", ScreenConstructor.SharedCM, SceneVersion.V11)]
    public abstract class RoomDivider : ScrollItemNode
    {
        public ControlNode _separatorRoot;
        public ControlNode _separatorTypes;

        protected RoomDivider(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // Centres SeparatorTypes horizontally on the root and keeps its current Y. For
            // example, a root 300 units wide puts it at X 150.
            _separatorTypes.TransformModel.Position = new Evtero.Vector2D(_separatorRoot.BoundingRect.Width / 2.0f,
                _separatorTypes.TransformModel.Position.Y);
        }

        /// <summary>
        /// Each SeparatorTypes_Show method only posts the event of the same name to SeparatorTypes.
        /// The scene's state machine decides what changes on screen.
        /// </summary>
        public void SeparatorTypes_ShowFirstMode()
        {
            _separatorTypes.PostStateMachineEvent("ShowFirstMode");
        }

        public void SeparatorTypes_ShowSecondMode()
        {
            _separatorTypes.PostStateMachineEvent("ShowSecondMode");
        }

        public void SeparatorTypes_ShowClassicRoomMode()
        {
            _separatorTypes.PostStateMachineEvent("ShowClassicRoomMode");
        }

        public void SeparatorTypes_ShowSlotoClubRegular()
        {
            _separatorTypes.PostStateMachineEvent("ShowSlotoClubRegular");
        }

        public void SeparatorTypes_ShowRegularSeparator()
        {
            _separatorTypes.PostStateMachineEvent("ShowRegularSeparator");
        }

        public void SeparatorTypes_ShowNewGameSeparator()
        {
            _separatorTypes.PostStateMachineEvent("ShowNewGameSeparator");
        }

        protected override void InitializeComponents()
        {
            // SeparatorRoot is searched for across the whole scene, while SeparatorTypes is
            // searched for only beneath it. Both lookups finish before base.InitializeComponents
            // runs.
            _separatorRoot = _sceneObject.FindById<ControlNode>("SeparatorRoot");
            _separatorTypes = _separatorRoot.FindById<ControlNode>("SeparatorTypes");

            base.InitializeComponents();
        }
    }
}
