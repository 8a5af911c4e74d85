/*
 * Opens the gifts popup as a child controller and turns what it returns into a result for the
 * caller. Collected coupons and user bonuses are published as gift models on the session event
 * aggregator, and coupons of some type ids add free spins to the result. When nothing was
 * collected, the invite-friends trigger runs and a collected Lucy gift is reported. A payment-page
 * result opens the payment page. Any other outcome, including an operation that did not complete,
 * yields Default.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Arena
{
	public class OpenGiftPageCommand : CommandBase
	{
		/// <summary>
		/// FreeSpinsAmount is filled only when Result is OpenFreeSpins.
		/// </summary>
		public class OpenGiftPageResult
		{
			public OpenGiftPageCommand.Result Result;
			
			public int FreeSpinsAmount;

			public int GemsAmount;
		}

		public enum Result
		{
			Default,
			GiftsCollected,
			OpenFreeSpins,
			// value chosen
			CollectGems
		}

		private readonly SessionEventAggregator _eventAggregator;
		private readonly ControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly CommandFactory _commandFactory;
		private readonly ResourceManager _resourceManager;

		private static readonly XLog.Logger Log = LogManager.Default.GetLogger("OpenGiftPageCommand");

		public OpenGiftPageCommand(SessionEventAggregator eventAggregator, 
			ControllerFactory controllerFactory, IOverlayFactory overlayFactory, 
			CommandFactory commandFactory, ResourceManager resourceManager)
		{
			_eventAggregator = eventAggregator;
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
			_commandFactory = commandFactory;
			_resourceManager = resourceManager;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the controller is not a ControllerBase.
		/// </summary>
		public Task<OpenGiftPageCommand.OpenGiftPageResult> Execute(IControllerBase controller, GiftPopupTabs tab)
		{
			return Execute((ControllerBase)controller, tab);
		}

		public async Task<OpenGiftPageCommand.OpenGiftPageResult> Execute(ControllerBase controller, GiftPopupTabs tab = GiftPopupTabs.None)
		{
			Log.Info(LogCategory.Feature, "Executing command...");
			// The requested tab is applied to the popup through the init callback; None is the
			// default.
			OperationResult<GiftsControllerResultBase> operationResult = await controller.CreateAndAddController<GiftsPopupController, GiftsControllerResultBase>(_controllerFactory, _overlayFactory, popup => popup.InitialTab = tab);
			if (!operationResult.IsCompleted)
				return new OpenGiftPageCommand.OpenGiftPageResult { Result = Result.Default };
			GiftsControllerResult controllerResult = operationResult.Result as GiftsControllerResult;
			if (controllerResult != null)
			{
				// Either coupons or user bonuses alone are enough to take the collected path.
				if (controllerResult.CollectedGifts.Any<Coupon>() || controllerResult.CollectedUserBonuses.Any<UserBonusItemModel>())
				{
					Coupon[] collectedGifts = controllerResult.CollectedGifts;
					
					// Coupons become models with their token, a type cast from giftTypeId and a
					// bonus id of 0. User bonuses follow with an empty token, the SPINBACK_BONUS
					// type and their own BonusId, so coupons always come first in the array.
					var giftModels = collectedGifts.Select(c => new GiftModel(c.couponToken, (CouponType)c.giftTypeId, 0L)).ToList();
					
					giftModels.AddRange(controllerResult.CollectedUserBonuses
						.Select(b => new GiftModel(string.Empty, CouponType.SPINBACK_BONUS, b.BonusId)).ToList());
					
					_eventAggregator.GiftsCollected.OnNext(giftModels.ToArray());
					
					// The logged count covers coupons only, not user bonuses.
					Log.Info(LogCategory.Feature, string.Format("Collected {0} gifts", new object[] { controllerResult.CollectedGifts.Length }));
					
					// Type id 3 adds 10, id 2 adds 5 and any other id adds 0. For example, ids [3,
					// 2, 2, 1] sum to 20, which returns OpenFreeSpins with 20; bonuses alone sum
					// to 0 and return GiftsCollected.
					int amount = controllerResult.CollectedGifts.Sum(g => g.giftTypeId == 3 ? 10 : (g.giftTypeId == 2 ? 5 : 0));
					
					if (amount > 0)
						return new OpenGiftPageCommand.OpenGiftPageResult { Result = Result.OpenFreeSpins, FreeSpinsAmount = amount };
					
					return new OpenGiftPageCommand.OpenGiftPageResult { Result = Result.GiftsCollected };
				}
				// This runs whenever nothing was collected, before the Lucy check, so the
				// Lucy-gift path still triggers it.
				await _commandFactory.Get<InviteFriendsTriggerCommand>().Execute(controller, InviteFriendsTrigger.None);
				if (controllerResult.LucyGiftCollected)
				{
					// An empty array is published so subscribers still learn that a gift was
					// collected.
					this._eventAggregator.GiftsCollected.OnNext(new GiftModel[0]);
					Log.Info(LogCategory.Feature, "Lucy gift collected successfully");
					return new OpenGiftPageCommand.OpenGiftPageResult { Result = Result.GiftsCollected };
				}
			}
			// This is reached when the result is not a GiftsControllerResult, or when nothing was
			// collected and no Lucy gift was taken; the payment page is awaited, then Default is
			// returned.
			if (operationResult.Result is GiftsControllerOpenPpResult)
			{
				await _commandFactory.Get<OpenPaymentPageCommand>().Execute(controller, BRITEVEX.Shared.Payments.Model.TransactionSourceType.Gifts, BRITEVEX.Shared.Analytics.EventStreaming.Events.ApplicationState.FromGifts, BRITEVEX.Shared.Payments.Controller.PaymentPageTabs.All);
			}
			return new OpenGiftPageCommand.OpenGiftPageResult { Result = Result.Default };
		}
	}
}
