/*
 * Command that shows the send-gift-to-friends flow for a card album. Its context bundles the view
 * context, the calling controller, the album id and the preselected card.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.SlotoCardsV2.API.SendGift;

namespace BRITEVEX.Shared.Gifts.Command.ShowCardsSend
{
    /// <summary>
    /// The command interface is internal while its context is public, so other assemblies can build
    /// a context but cannot call the command through this interface.
    /// </summary>
    internal interface IShowCardsSendGiftCommand
    {
        Task<bool> Execute(IShowGiftFriendsContext context);
    }

    public interface IShowGiftFriendsContext
    {
        IViewContext ViewContext { get; }
        ControllerBase Controller { get;  }
        int AlbumId { get; }
        PresetCardInfo SelectedCardInfo { get; }
    }
}
