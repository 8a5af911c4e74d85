using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.SendGift
{
    public interface ISendCardGiftContext
    {
        IViewContext ViewContext { get; }
        ControllerBase Controller { get; }
        
        /// <summary>
        /// Album identifier to be show in gift popup.
        /// </summary>
        int AlbumId { get; }
        
        /// <summary>
        /// Predefined card selected to gift.
        /// Can be null.
        /// </summary>
        PresetCardInfo SelectedCardInfo { get; }
        
        /// <summary>
        /// Predefined set of user ids to be sent gifts.
        /// </summary>
        string[] Receivers { get; }
    }
}
