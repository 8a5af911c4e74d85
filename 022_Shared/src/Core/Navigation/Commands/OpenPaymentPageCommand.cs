/*
 * Opens the payment page as a child controller and turns what it returns into a PaymentPageResult.
 * After a successful coin purchase, it runs the lucky spin command, shows a success popup with the
 * combined amounts and, if approved, a registration reminder. After a successful booster purchase,
 * it shows the booster popup and then adds the booster. If the page ends without a successful
 * result, a personal offer is triggered behind an overlay. The popups for one purchase all use a
 * single locked view context.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.LuckySpin;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using XLog;

namespace BRITEVEX.Shared
{
	public class OpenPaymentPageCommand : CommandBase
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("OpenPaymentPageCommand");
		
		private readonly ControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly PersonalOffersService _personalOffers;
		private readonly CommandFactory _commandFactory;
		private readonly PaymentPopups _paymentPopups;
		private readonly RegistrationReminderService _registrationReminderService;
		private readonly BoostersService _boostersService;

		public OpenPaymentPageCommand(ControllerFactory controllerFactory,
			IOverlayFactory overlayFactory,
			PersonalOffersService personalOffers,
			CommandFactory commandFactory,
			PaymentPopups paymentPopups,
			RegistrationReminderService registrationReminderService,
			BoostersService boostersService)
		{
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
			_personalOffers = personalOffers;
			_commandFactory = commandFactory;
			_paymentPopups = paymentPopups;
			_registrationReminderService = registrationReminderService;
			_boostersService = boostersService;
		}

		/// <summary>
		/// Shortcut that sets the transaction source to unknown and the location to the lobby, so
		/// only the starting tab is chosen.
		/// </summary>
		public Task<PaymentPageResult> Execute(ControllerBase controller, PaymentPageTabs shopsource = PaymentPageTabs.Coins)
		{
			return Execute(controller, TransactionSourceType.Unknown, ApplicationState.Lobby, shopsource);
		}

		public async Task<PaymentPageResult> Execute(ControllerBase controller,
			TransactionSourceType source,
			ApplicationState location = ApplicationState.Lobby,
			PaymentPageTabs startTab = PaymentPageTabs.Coins)
		{
			Log.Info(LogCategory.Feature | LogCategory.Payments, "Executing command...");

			// The callback sets source, location and tab on the page controller before it is
			// added. The awaited value wraps the page's BuyResultBase.
			var result = await controller.CreateAndAddController<PaymentPageController, BuyResultBase>(_controllerFactory,
				_overlayFactory,
				c =>
				{
					c.TransactionSourceType = source;
					c.AppLocation = location;
					c.ActiveTab = startTab;
				});

			// All three checks are required: the task may not have completed, the result may be
			// null, or the purchase may have failed. Any of these leads to the offer path below.
			if (result.IsCompleted && result.Result != null && result.Result.IsSuccess)
			{
				var resultBase = result.Result;

				if (resultBase is BuyCoinsResult)
				{
					var hasPurchaseFinished = await HandleBuyCoinsResult(controller, location, resultBase as BuyCoinsResult);

					return new PaymentPageResult(resultBase, hasPurchaseFinished);
				}
				else if (result.Result is BuyBoostersResult)
				{
					var hasPurchaseFinished = await HandleBuyBoostersResult(controller, resultBase as BuyBoostersResult);

					return new PaymentPageResult(resultBase, hasPurchaseFinished);
				}

				// A successful result of any other type is reported as not finished, and no popup
				// or offer is shown.
				return new PaymentPageResult(null, false);
			}

			// The overlay stays visible while the offer trigger is awaited and is disposed when
			// the using block exits, including when the trigger throws.
			using (var overlay = _overlayFactory.Show(controller.ViewContext))
			{
				var hasShownOffer  = await _personalOffers.TriggerOffer(API.Model.PersonalOffers.TriggerType.UserClosePaymentPage);

				return new PaymentPageResult(null, hasShownOffer);
			}
		}

		private async Task<bool> HandleBuyCoinsResult(ControllerBase controller, ApplicationState location,
			BuyCoinsResult result)
		{
			// The lock is held until the reminder popup completes, so the lucky spin, the success
			// popup and the reminder all run in the same view context.
			using (var viewContext = await controller.ViewContext.Lock())
			{
				var bought = await _commandFactory.Get<OpenLuckySpinCommand>().Execute(controller, false, location,
					result.Cost,
					result.TransactionId, viewContext: viewContext);

				// For example, 1000 purchased coins plus a lucky spin amount of 500 gives a popup
				// quantity of 1500. SR points are summed the same way.
				var quantity = result.PurchasedAmount + bought.Amount;
				
				var srPoints = result.SrPoints + bought.SrPoints;

				Log.Info(LogCategory.Feature | LogCategory.Payments,
					$"Buy lucky spin with quantity {quantity}, srPoints {srPoints}");

				await _paymentPopups.ShowSuccessPopup(controller, quantity, result.Cost,
					srPoints, viewContext);

				//Show registration reminder popup if needed
				if (_registrationReminderService.Approve(RegistrationReminderTriggers.UserPurchaseCoins))
				{
					// The reminder popup is tagged with the category "after-purchase" and returns
					// Unit, so its result is ignored.
					await
						controller.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoWithDevicesPopup>,
							Unit>(_controllerFactory,
							_overlayFactory,
							c => { c.WithReminderCategory("after-purchase"); }, viewContext: viewContext);
				}
			}

			// Always true once the block completes; an exception from any awaited step propagates
			// instead.
			return true;
		}

		private async Task<bool> HandleBuyBoostersResult(ControllerBase controller, BuyBoostersResult result)
		{
			using (var viewContext = await controller.ViewContext.Lock())
			{
				var srPoints = result.SrPoints;

				//Show success popup
				await _paymentPopups.ShowSuccessBoostersPopup(controller, result.Type,
					result.TimeToFinish, result.Cost, srPoints, viewContext);
			}

			//Add booster
			_boostersService.AddBooster(result.Type, result.Multiplier, result.TimeToFinish, result.LevelLastDigit);

			// The booster is added after the popup finishes and the view context lock is released,
			// so it is not added if showing the popup throws.
			return true;
		}
	}
}
