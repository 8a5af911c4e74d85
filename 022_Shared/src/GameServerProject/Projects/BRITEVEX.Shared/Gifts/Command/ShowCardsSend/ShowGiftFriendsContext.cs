/*
 * Immutable bundle passed to the send-card gift command. It holds the view context checked for
 * liveness, the parent controller that hosts the gift controller, the album id and an optional
 * preselected card.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.SlotoCardsV2.API.SendGift;

namespace BRITEVEX.Shared.Gifts.Command.ShowCardsSend
{
    public class ShowGiftFriendsContext : IShowGiftFriendsContext
    {
        public IViewContext ViewContext { get; }
        public ControllerBase Controller { get; }
        public int AlbumId { get; }
        public PresetCardInfo SelectedCardInfo { get; }

        public ShowGiftFriendsContext(IViewContext viewContext, ControllerBase controller, int albumId, PresetCardInfo selectedCardInfo)
        {
            ViewContext = viewContext;
            Controller = controller;
            AlbumId = albumId;
            SelectedCardInfo = selectedCardInfo;
        }
    }
}
