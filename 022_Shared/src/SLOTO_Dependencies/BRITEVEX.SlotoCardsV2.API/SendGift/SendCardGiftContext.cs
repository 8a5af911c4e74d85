/*
 * Immutable set of values for a send-card-gift request: the view context, the controller, the
 * album id, a preset card choice and the receiver ids. The receivers array is stored as passed.
 */
namespace BRITEVEX.SlotoCardsV2.API.SendGift
{
  using SYDENOR.Common.UI;
  using SYDENOR.Common.Controllers.Infra;

  public class SendCardGiftContext : ISendCardGiftContext
  {
    public IViewContext ViewContext { get; }

    public ControllerBase Controller { get; }

    public string[] Receivers { get; }

    public int AlbumId { get; }

    public PresetCardInfo SelectedCardInfo { get; }

    public SendCardGiftContext(IViewContext viewContext, ControllerBase controller, int albumId,
                               PresetCardInfo selectedCardInfo, string[] receivers)
    {
      this.ViewContext = viewContext;
      this.Controller = controller;
      this.AlbumId = albumId;
      this.SelectedCardInfo = selectedCardInfo;
      this.Receivers = receivers;
    }
  }
}
