/*
 * Room divider that picks one of three separator modes: second mode for a new-game indicator,
 * otherwise classic-room mode when InClassicRoom is set, else first mode.
 */
using Evtero.Content;
using Evtero.MVC;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.ModelView;
using SM.Slots.Utility.Language;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class RegularRoomDivider : V3.RoomDivider, IDataView<PageSeparatorData>, IScrollItem
    {
        /// <summary>
        /// Read in SetData only when the new-game flag is off, so it must be set before SetData to
        /// take effect.
        /// </summary>
        public bool InClassicRoom;
        
        public RegularRoomDivider(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        public void SetData(PageSeparatorData model, int tag)
        {
            if (model.IsNewGameIndicator)
            {
                SeparatorTypes_ShowSecondMode();
            }
            else
            {
                if (InClassicRoom)
                {
                    SeparatorTypes_ShowClassicRoomMode();
                }
                else
                {
                    SeparatorTypes_ShowFirstMode();
                }
            }
        }
    }
}
