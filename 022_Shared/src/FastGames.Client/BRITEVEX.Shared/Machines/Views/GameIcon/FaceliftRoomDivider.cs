/*
 * Room divider that chooses its look from the data: the new-game separator when the flag is set,
 * otherwise the regular separator, using the show methods inherited from RoomDivider.
 */
using Evtero.Content;
using Evtero.MVC;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.ModelView;
using SM.Slots.Utility.Language;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class FaceliftRoomDivider : V3.RoomDivider, IDataView<FaceliftPageSeparatorData>, IScrollItem
    {
        public FaceliftRoomDivider(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        public void SetData(FaceliftPageSeparatorData model, int tag)
        {
            if (model.IsNewGameIndicator)
            {
                SeparatorTypes_ShowNewGameSeparator();
            }
            else
            {
                SeparatorTypes_ShowRegularSeparator();
            }
        }
    }
}
