/*
 * Room title row built from a shared separator scene. InitializeComponents finds the separator
 * root and the type container beneath it. The constructor then centres the type container
 * horizontally in the root, relying on those fields being set. SetData posts the state-machine
 * event for favourites, club or classics titles and nothing for any other kind, while the
 * remaining public methods each post one fixed event name to the type container.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Games.API.Model;
using SM.Slots.Utility.Language;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    [SceneResource("MachineBadges/sceneGameRoomSeparator.object", ScreenConstructor.SharedCM, SceneVersion.V11)]
    public class RoomTitle : ScrollItemNode, IDataView<RoomTitleData>, IScrollItem
    {
        public ControlNode _separatorRoot;
        public ControlNode _separatorTypes;
        
        public RoomTitle(AbstractNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // The x position becomes half the root's width and y is kept, so a 600-wide root puts
            // the container at x 300.
            _separatorTypes.TransformModel.Position = new Evtero.Vector2D(_separatorRoot.BoundingRect.Width/2.0f,
                _separatorTypes.TransformModel.Position.Y);
        }

        public void SetData(RoomTitleData model, int tag)
        {
            switch ((RoomTitleType)model.RoomTitleType)
            {
                case RoomTitleType.Favorites:
                    SeparatorTypes_ShowFavoritesSeparator();
                    break;
                case RoomTitleType.SlotoClub:
                    SeparatorTypes_ShowSlotoClubWithLogo();
                    break;
                case RoomTitleType.SlotoClassic:
                    SeparatorTypes_ShowSlotoClassicsSeparator();
                    break;
                // Other title kinds post nothing, so whatever separator was shown before stays.
                default:
                    break;
            }
        }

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

        public void SeparatorTypes_ShowSlotoClubWithLogo()
        {
            this._separatorTypes.PostStateMachineEvent("ShowSlotoClubWithLogo");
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

        public void SeparatorTypes_ShowSlotoClassicsSeparator()
        {
            _separatorTypes.PostStateMachineEvent("ShowSlotoClassicsSeparator");
        }

        public void SeparatorTypes_ShowFavoritesSeparator()
        {
            _separatorTypes.PostStateMachineEvent("ShowFavoritesSeparator");
        }
        
        protected override void InitializeComponents()
        {
            _separatorRoot = _sceneObject.FindById<ControlNode>("SeparatorRoot");
            // Looked up under the root rather than the scene, so SeparatorTypes must be a
            // descendant of SeparatorRoot.
            _separatorTypes = _separatorRoot.FindById<ControlNode>("SeparatorTypes");

            base.InitializeComponents();
        }
        
    }
}
