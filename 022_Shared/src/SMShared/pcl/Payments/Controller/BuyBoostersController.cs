/*
 * Drives the boosters tab of a payment popup. Load fetches the boosters payment page and shows an
 * error popup when it has no options; otherwise it loads the background and booster-box images and
 * fills the tab with options grouped by booster type. OnStart wires popup clicks to handlers, and
 * OnStop unwires them. A buy click logs analytics and runs the payment flow under an overlay. Its
 * status then either shows a popup or produces a BuyItemsEvent carrying a BuyBoostersResult, which
 * bubbles up to parent controllers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Payments.Controller.Events;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Payments.View;
using InAppPurchases;
using Evtero;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.Payments.Controller
{
	public class BuyBoostersController : BuyItemsControllerBase<BoostersData>, ILoadable
	{
		public delegate BuyBoostersController Factory(Parameters parameters);

		readonly BoostersService _boostersService;
		readonly UIFactory _uiFactory;
		/// <summary>
		/// Holds the booster box image; Load awaits its loading before passing its Stream to the
		/// tab.
		/// </summary>
		readonly WebImageSceneObject _boosterBoxBackground;

		public BuyBoostersController(Parameters parameters, IOverlayFactory overlayFactory, PaymentFlow paymentFlow, PaymentSystem paymentSystem, RenvatraAnalytics analytics, PaymentPopups paymentPopups,
			GameSession gameSession, LoyaltyService loyaltyService, TrsService trsService, BenefitsUICustomizer benefitsUiCustomizer, BoostersService boostersService, Game game, WebImageLoader webImageLoader, UIFactory uiFactory) :
				base(parameters, overlayFactory, paymentSystem, analytics, paymentPopups, gameSession, loyaltyService, trsService, paymentFlow, benefitsUiCustomizer)
		{
			_boostersService = boostersService;
			_uiFactory = uiFactory;
			_boosterBoxBackground = new WebImageSceneObject(game, webImageLoader, true);
		}

		/// <summary>
		/// Reports false after showing an error popup when the page or its options are missing. The
		/// fetched page is kept in PaymentPage, which the click handlers read later.
		/// </summary>
		public async Task<bool> Load(ControllerBase controller)
		{
			var page = await PaymentSystem.GetPaymentPage<BoostersData>(PaymentPageType.Boosters, EmptyArray<KeyValuePair<string, string>>.Instance, ViewContext, controller.StopToken);
			PaymentPage = page;

			if (PaymentPage == null || PaymentPage.options == null)
			{
				// PaymentPage may be null here, so the page id falls back to 0.
				Analytics.LogEvent(() => new PaymentPageImpressionFailEvent(string.Empty, string.Empty, PaymentPage != null ? PaymentPage.pageId : 0));
				await controller.CreateAndShowPopup(OverlayFactory, () => _uiFactory.CreateAndInitialize<PaymentResultPopup>().
				                                    AsMediumOops(AppResources.Popups_title_Oops_upper, AppResources.Popups_line_TheBoostersAreGettingBetterAndWillBeAvailableSoon, AppResources.Popups_btnName_Ok, true));
				return false;
			}
			
			var backgroundUrl = PaymentPage.localizedImagesUrls?.backgroundUrl;
			// Both image tasks start before either is awaited, so the two loads overlap; a missing
			// booster box URL yields an already completed task.
			var setBackgroundTask = Popup.SetCustomBackgroundToBoostersTab(backgroundUrl);

			var boosterBoxUrl = PaymentPage.localizedImagesUrls?.boosterBoxUrl;
			var loadBoosterBoxTask = boosterBoxUrl == null ? Task.FromResult(false) : _boosterBoxBackground.LoadImageAsync(boosterBoxUrl);

			await setBackgroundTask;
			await loadBoosterBoxTask;

			// Options sharing a sku id form one group keyed by that id cast to BoosterTypes; for
			// example, three options whose id is LevelBlast become one group of three.
			var items = PaymentPage.options.GroupBy(o => (BoosterTypes)o.skuData.id);
			Popup.InitializeBoostersTab(items, _boostersService.Boosters, _boosterBoxBackground.Stream);
			Analytics.TrackUI("/payment-popup/boosters/");

			return true;
		}

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			// The TRS part is enabled only when TrsService is enabled and neither the loyalty nor
			// the TRS service is in maintenance; OnTellMeClicked repeats the same condition.
			Popup.InitializeBoostersTrs(GameSession.UserInfo.level, LoyaltyService.SocialStatus, TrsService.Enabled && !LoyaltyService.IsMaintenance && !TrsService.IsMaintenance);
			Popup.BuyBoosterClicked += OnBuyBoosterClicked;
			Popup.BoosterInfoClicked += OnBoosterInfoClicked;
			Popup.TellMeClicked += OnTellMeClicked;
		}

		void OnTellMeClicked()
		{
			Analytics.TrackUI("/payment-popup/boosters/tell-me-clicked/");
			BenefitsUiCustomizer.ApplyBenefits(Popup);
			Popup.ShowBenefitTooltip(PaymentPageTabs.Boosters, TrsService.Enabled && !LoyaltyService.IsMaintenance && !TrsService.IsMaintenance);
		}

		void OnBoosterInfoClicked(string s)
		{
			// The booster identifier from the view is embedded in the tracked path; for example,
			// "x" gives /payment-popup/boosters/x/?-clicked/.
			Analytics.TrackUI($"/payment-popup/boosters/{s}/?-clicked/");
		}

		protected override void OnStop()
		{
			Popup.BuyBoosterClicked -= OnBuyBoosterClicked;
			Popup.BoosterInfoClicked -= OnBoosterInfoClicked;
			Popup.TellMeClicked -= OnTellMeClicked;
		}

		protected override void OnDispose()
		{
		}

		void OnBuyBoosterClicked(Option<BoostersData> option)
		{
			var skuData = option.skuData.data.Format();
			Analytics.LogEvent(() => new PaymentPageUserActionCompletedEvent(PaymentPage.GetBackgroundUrl(), PaymentPage.GetBuyButtonUrl(), option.cost,
				option.skuData.id, option.optionId, option.quantity, 1, skuData));
			
			BuyBooster(option);
		}

		async void BuyBooster(Option<BoostersData> option)
		{
			// Falls back to an empty image URL when the page has no localized images or no
			// background URL.
			var imageUrl = "";
			if (PaymentPage.localizedImagesUrls != null)
			{
				imageUrl = PaymentPage.localizedImagesUrls.backgroundUrl ?? "";
			}
			Analytics.LogEvent(() => new MonetizationDialogUserActionCompletedEvent(imageUrl, option.skuData.id.ToString(), option.cost, null));
			Analytics.TrackUI($"/payment-popup/boosters/buy-button-click/");

			PaymentFlowResult result;
			// The overlay stays up only while the payment flow runs and is disposed before any
			// result popup appears.
			using (OverlayFactory.Show(ViewContext))
			{
				// The payment type is computed once and used both for the flow and for the
				// transaction the lambda creates, so the two always match.
				var pt = GetBoosterPaymentType(option);
				result = await PaymentFlow.Buy(
					pt,
					option.mobileProductName,
					option.cost,
					() => PaymentSystem.CreateTransaction(
						pt,
						option.mobileProductName,
						option.cost,
						PaymentPage.pageId,
						option.optionId,
						TransactionSourceType, EmptyArray<KeyValuePair<string, string>>.Instance));
			}
			// Server restriction and failed transaction creation show the same purchase-failed
			// popup. Any status not listed here ends the method with no popup and no event.
			switch (result.Status)
			{
				case PaymentFlowStatus.RestrictedByClient:
					await PaymentPopups.ShowPaymentsRestrictedPopup(this);
					break;
				case PaymentFlowStatus.RestrictedByServer:
					await PaymentPopups.ShowPurchaseFailedPopup(this);
					break;
				case PaymentFlowStatus.CreateTransactionFailed:
					await PaymentPopups.ShowPurchaseFailedPopup(this);
					break;
				case PaymentFlowStatus.Completed:
					OnPurchaseCompleted(option, result.Payment.TransactionId);
					break;
				case PaymentFlowStatus.Failed:
					await OnPurchaseFailed(result.Payment);
					break;
			}
		}

		/// <summary>
		/// LevelBlast and WhiteWedgeBonanza get their own payment types; every other booster type
		/// falls back to Coins.
		/// </summary>
		PaymentType GetBoosterPaymentType(Option<BoostersData> option)
		{
			var paymentType = PaymentType.Coins;
			switch ((BoosterTypes)option.skuData.id)
			{
				case BoosterTypes.LevelBlast:
					paymentType = PaymentType.LevelBlast;
					break;
				case BoosterTypes.WhiteWedgeBonanza:
					paymentType = PaymentType.WhiteWedgeBonanza;
					break;
			}
			return paymentType;
		}

		void OnPurchaseCompleted(Option<BoostersData> option, string transactionId)
		{
			TrsService.UpdateLoyaltyStatus();

			CompleteWith(option, transactionId);
		}

		async Task OnPurchaseFailed(IPayment payment)
		{
			// A store purchase that went through and did not fail verification closes the popup
			// first, then shows the failure popup, then dispatches an unsuccessful result.
			// Otherwise only the failure popup appears and the tab stays open.
			var buying = payment.Purchase != null &&
			             payment.Purchase.Status == PurchaseStatus.Purchased &&
			             payment.VerifyStatus != VerifyStatus.Failed;

			if (buying)
			{
				ClosePopup();
			}

			await PaymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);

			if (buying)
			{
				CompleteWith();
			}
		}

		/// <summary>
		/// With no option the result keeps its defaults, so IsSuccess is false and the numbers are
		/// zero; OnPurchaseFailed uses this form.
		/// </summary>
		void CompleteWith(Option<BoostersData> option = null, string transactionId = null)
		{
			var result = new BuyBoostersResult();
			if (option != null)
			{
				result.IsSuccess = true;
				result.Cost = option.cost;
				result.SrPoints = option.srPoints;
				result.TimeToFinish = (int) option.skuData.data.duration;
				result.Multiplier = option.skuData.data.multiplier;
				result.LevelLastDigit = option.skuData.data.levelLastDigit;
				result.Type = (BoosterTypes) option.skuData.id;
				result.TransactionId = transactionId;
			}
			DispatchBubblingEvent(new BuyItemsEvent {Result = result});
		}
	}
}
