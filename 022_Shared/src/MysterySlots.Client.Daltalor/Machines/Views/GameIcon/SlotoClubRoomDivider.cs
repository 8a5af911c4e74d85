/*
 * Room divider that ignores the contents of club separator data and always shows the regular club
 * separator.
 */
using Evtero.Content;
using Evtero.MVC;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.ModelView;
using SM.Slots.Utility.Language;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class SlotoClubRoomDivider : V3.RoomDivider, IDataView<SlotoClubSeparatorData>, IScrollItem
    {
        public SlotoClubRoomDivider(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        public void SetData(SlotoClubSeparatorData model, int tag)
        {
            SeparatorTypes_ShowSlotoClubRegular();
        }
    }
}
