/*
 * Bus command that runs a MysteryGiftController as a child of the caller's controller and reports
 * its outcome as the command Result.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.MysteryGift.API.CommandParam;
using BRITEVEX.Shared.MysteryGift;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.MysteryGift.Command
{
  public class PlayMysteryGiftBonusCommand : EventBusCommand<MysteryGiftCommandParams>
  {
    private readonly IControllerFactory _controllerFactory;
    private readonly GiftErrorPopups _giftErrorPopups;

    public PlayMysteryGiftBonusCommand(
      ResponseWithTopic responseWithTopic,
      IEventBusService busService,
      IControllerFactory controllerFactory,
      GiftErrorPopups giftErrorPopups) : base(responseWithTopic, busService)
    {
      _controllerFactory = controllerFactory;
      _giftErrorPopups = giftErrorPopups;
    }

    protected override async Task ProcessCommand(MysteryGiftCommandParams param)
    {
      var result = await param.ParentController.CreateAndAddController<MysteryGiftController, BRITEVEX.MysteryGift.API.MysteryGiftControllerResult>(_controllerFactory, param.OverlayFactory, f => f.CreateEx<MysteryGiftController>(), viewContext: param.ViewContext);
      // A child that did not complete and a completed one reporting Error both show the same
      // could-not-be-collected popup, and Result becomes Error in either case. Any other completed
      // value is passed through unchanged. Result is set on every path, and only after any popup
      // has been awaited.
      if (result.IsCompleted)
      {
        if (result.Result == BRITEVEX.MysteryGift.API.MysteryGiftControllerResult.Error)
          await _giftErrorPopups.ShowGiftCouldNotBeCollectedPopup(param.ViewContext);

        Result = result.Result;
      }
      else
      {
        await _giftErrorPopups.ShowGiftCouldNotBeCollectedPopup(param.ViewContext);
        Result = BRITEVEX.MysteryGift.API.MysteryGiftControllerResult.Error;
      }
    }
  }
}
