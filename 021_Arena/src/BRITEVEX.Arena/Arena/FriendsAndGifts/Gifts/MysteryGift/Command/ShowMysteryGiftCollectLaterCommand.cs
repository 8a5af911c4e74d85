/*
 * Requests the "mystery_gift_error_popup" remote asset, waits for it, and only then shows the
 * collect-later popup.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.MysteryGift.API.CommandParam;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.MysteryGift.Command
{
  public class ShowMysteryGiftCollectLaterCommand : EventBusCommand<MysteryGiftCommandParams>
  {
    private readonly IRemoteAssetsHandler _assetsHandler;
    private readonly GiftErrorPopups _giftErrorPopups;

    public ShowMysteryGiftCollectLaterCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, IRemoteAssetsHandler assetsHandler, GiftErrorPopups giftErrorPopups) : base(responseWithTopic, busService)
    {
      _assetsHandler = assetsHandler;
      _giftErrorPopups = giftErrorPopups;
    }

    protected override async Task ProcessCommand(MysteryGiftCommandParams param)
    {
      bool isSuccess = await _assetsHandler.RequestAndWait("mystery_gift_error_popup", param.ParentController.StopToken, param.ViewContext, param.OverlayFactory);

      // The wait is tied to the parent's StopToken, and the parent may have stopped meanwhile. The
      // popup is therefore shown only when the parent is still alive and the request succeeded;
      // otherwise the command ends without showing anything.
      if (param.ParentController.IsAlive() && isSuccess)
        await _giftErrorPopups.ShowMysteryGiftCollectLater(param.ViewContext);
    }
  }
}
