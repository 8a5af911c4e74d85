/*
 * Runs a quick-buy flow for breaking the piggy bank from the top panel. On start it fetches a
 * payment page, opens the panel's quick-buy info with the first option's cost, and waits on one
 * task completion source for the outcome. A panel click starts a purchase, while a panel cancel or
 * a five-second timer resolves the outcome to 0 unless a purchase is running. A completed purchase
 * shows the break popup, plays the break animation and resolves with the piggy balance. Once
 * resolved, OnStart unsubscribes from the panel, hides it and completes the controller with that
 * amount.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.PiggyBank.View;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using XLog;
using BRITEVEX.Arena.Panels.UI;
using Evtero.Ext;

namespace BRITEVEX.Arena.Payments.Controller
{
	/// <summary>
	/// The double result is the amount passed to Complete: the piggy promotion balance after a
	/// completed purchase, or 0 otherwise.
	/// </summary>
	public class BuyBreakPiggyBankFromPanelController : BRITEVEX.Shared.UIControllerWithResultBase<double>, ICommandFactoryAware
	{
		private readonly PaymentFlow _paymentFlow;
		private readonly PaymentSystem _paymentSystem;
		private readonly PaymentPopups _paymentPopups;
		private readonly GameSession _gameSession;

		private readonly TrsService _trsService;
		private readonly TrsUiCustomizer _trsUiCustomizer;
		private readonly RenvatraAnalytics _analytics;
		private readonly ICommandFactory _commandFactory;
		/// <summary>
		/// The single outcome shared by the click, cancel, timer, purchase and stop paths. TrySet
		/// calls mean the first path to resolve it wins and later ones are ignored.
		/// </summary>
		private readonly TaskCompletionSource<double> _resultTcs;

		private static readonly Logger Log = LogManager.Default.GetLogger("BuyBreakPiggyBankFromPanelController");

		public override bool HasFastInitialization => true;

		/// <summary>
		/// Read after the purchase completes and before the popup shows. It is used both as the
		/// task result and when the popup closes.
		/// </summary>
		private double _purchasedAmount;
		/// <summary>
		/// Blocks repeated clicks, and keeps a panel cancel or the timer from resolving 0 while a
		/// purchase is in progress.
		/// </summary>
		private bool _buying;

		/// <summary>
		/// Set only while ShowPiggyPopup awaits the popup. Cancelling it closes the popup after the
		/// break animation ends.
		/// </summary>
		private CancellationTokenSource _closePopupCts;
		private BuyBreakPiggyBankPopup _popup;
		public TopPanel TopPanel;
		private PigBreakAnimator _animator;

		public ICommandFactory CommandFactory => _commandFactory;

		public BuyBreakPiggyBankFromPanelController(
			PaymentFlow paymentFlow,
			PaymentSystem paymentSystem,

			PaymentPopups paymentPopups,
			GameSession gameSession,

			UIFactory uiFactory,
			IOverlayFactory overlayFactory,
			
			TrsService trsService,
			TrsUiCustomizer trsUiCustomizer,
			RenvatraAnalytics analytics,
			ICommandFactory commandFactory) : base(uiFactory, overlayFactory)
		{
			_paymentFlow = paymentFlow;
			_paymentSystem = paymentSystem;
			_paymentPopups = paymentPopups;
			_gameSession = gameSession;

			_trsService = trsService;
			_trsUiCustomizer = trsUiCustomizer;
			_analytics = analytics;
			_commandFactory = commandFactory;

			_resultTcs = new TaskCompletionSource<double>();
		}

		protected override void OnInitialize()
		{
		}
		

		protected override async void OnStart()
		{
			var paymentPage = await _paymentSystem.GetPaymentPageForPiggy(ViewContext, StopToken);

			// With no usable page, the failure is logged and the controller completes with 0
			// without opening the panel.
			if (paymentPage == null || paymentPage.options == null ||
			    paymentPage.options.Count == 0)
			{
				_analytics.LogEvent(() => new MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0));
				Complete(0);
			}
			else
			{
				var option = paymentPage.options[0];
				_analytics.LogEvent(() => new MonetizationDialogImpressionSuccessEvent(paymentPage.GetBackgroundUrl(),
					option.skuData.id.ToString(),
					option.cost));


				TopPanel.OpenPiggyInfoQuickBuy(_gameSession.PiggyBank.PromotionBalance, option.cost);

				TopPanel.PiggyBankQuickBuyPanelCanceled += OnPiggyBankQuickBuyPanelCanceled;

				// Stored in a local so the same delegate instance can be unsubscribed in finally.
				Action quickBuyAction = () => { BuyBreakPiggyBank(paymentPage, option); };

				TopPanel.PiggyBankQuickBuyClick += quickBuyAction;

				// Not awaited. After five seconds it runs the same handler as a panel cancel.
				CancelAferDelay();

				var result = 0.0;
				try
				{
					// Throws when OnStop cancels the source, and result then stays 0.
					result = await _resultTcs.Task;
				}
				catch (OperationCanceledException)
				{
					Log.Trace(LogCategory.Feature | LogCategory.Payments);
				}
				finally
				{
					TopPanel.PiggyBankQuickBuyClick -= quickBuyAction;
					TopPanel.PiggyBankQuickBuyPanelCanceled -= OnPiggyBankQuickBuyPanelCanceled;
					TopPanel.HidePiggyBankInfo();
					Complete(result);
				}

				// Results under 0.01 count as a cancel, for example the 0 from a timeout or a
				// declined package request.
				if (result.IsInsignificant(0.01))
				{
					_analytics.LogEvent(() => new MonetizationDialogUserActionCancelledEvent(paymentPage.GetBackgroundUrl(),
						option.skuData.id.ToString(),
						option.cost));
				}
			}
		}



		private async void BuyBreakPiggyBank(PaymentPage<object> paymentPage, Option<object> option)
		{
			if (_buying)
				return;

			_buying = true;
			_analytics.LogEvent(() => new MonetizationDialogUserActionCompletedEvent(paymentPage.GetBackgroundUrl(),
				option.skuData.id.ToString(),
				option.cost));
			try
			{
				// The package request must succeed before any payment. A false result resolves the
				// outcome to 0.
				var result = await _commandFactory.Get<RequestPackageCommand>().For<BuyBreakPiggyBankPopup>().Execute(StopToken, ViewContext);
				if(!result){
					_resultTcs.TrySetResult(0);
					return;
				}
				PaymentFlowResult purchaseResult;
				// The overlay is disposed when Buy returns, so it covers only the payment step.
				using (_overlayFactory.Show(ViewContext)) {
					purchaseResult = await _paymentFlow.Buy(
	                    PaymentType.BreakPiggybankProduct, option.mobileProductName, option.cost,
	                    () => _paymentSystem.CreateTransactionForPiggy(
	                        option.mobileProductName,
	                        option.cost,
	                        paymentPage.pageId, option.optionId, StopToken));
				}

				// PaymentsRestricted and Failed show a popup but leave the outcome unresolved.
				// Because _buying is cleared in finally, a later click can retry or a later cancel
				// can resolve 0.
				switch (purchaseResult.Status) {
					case PaymentFlowStatus.PaymentsRestricted:
						await _paymentPopups.ShowPaymentsRestrictedPopup(this);
						break;

					case PaymentFlowStatus.Failed:
						await _paymentPopups.ShowPurchaseFailedPopup(this);
						break;

					case PaymentFlowStatus.TransactionFailed:
						await _paymentPopups.ShowPurchaseFailedPopup(this);
						_resultTcs.TrySetResult(0);
						break;

					case PaymentFlowStatus.Completed:
						await OnPurchaseCompleted(option);
						break;

					case PaymentFlowStatus.NotCompleted:
						await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, purchaseResult.Payment);
						_resultTcs.TrySetResult(0);
						break;

					case PaymentFlowStatus.Canceled:
						_resultTcs.TrySetResult(0);
						break;
				}
			}
			finally
			{
				// Cleared even when a command or popup throws.
				_buying = false;
			}
		}

		private async Task OnPurchaseCompleted(Option<object> option)
		{
			TopPanel.HidePiggyBankInfo();
			_purchasedAmount = _gameSession.PiggyBank.PromotionBalance;
			// Only a completed show result yields a popup. Otherwise the method returns and leaves
			// the outcome to the other paths.
			var showResult = await this.Create(()=>
				{
					var popup = _uiFactory.CreateAndInitialize<BuyBreakPiggyBankPopup>();

					return popup;
				});

			if (showResult.IsCompleted)
			{
				_popup = showResult.Result;
			}else {
				return;
			}
			
			_popup.SetBreakMode(true);
			// Not awaited, so the popup stays shown while the break animation below runs.
			ShowPiggyPopup(option);
			_popup.Pig_Anim1();

			Action onSwingMotion = () => 
			{ 
				_trsUiCustomizer.CustomizeAfter(_popup);
			};

			_animator = new PigBreakAnimator(_popup, onSwingMotion);

			try
			{
				// CancelAnimator cancels this when the user closes the popup early.
				await _animator.Break();
			}
			catch (OperationCanceledException)
			{
				Log.Trace(LogCategory.Feature | LogCategory.Payments, "Cancel Piggy break animation");
			}
			finally
			{
				_animator = null;
			}

			// This is null once ShowPiggyPopup's finally has run after the popup closed. Otherwise
			// cancelling it closes the still-open popup.
			if (_closePopupCts != null)
			{
				_closePopupCts.Cancel();
				_closePopupCts = null;
			}
			_trsService.UpdateLoyaltyStatus();

			_resultTcs.TrySetResult(_purchasedAmount);
		}


		private async void ShowPiggyPopup(Option<object> option)
		{
			try
			{
				_closePopupCts = new CancellationTokenSource();
				// The linked token closes the popup either when the controller stops or when
				// _closePopupCts is cancelled.
				var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);

				_popup.SetAmountAndCost(_gameSession.PiggyBank.PromotionBalance, option.cost);
				_popup.ShowWobble();
				_trsUiCustomizer.CustomizeBefore(_popup, option.srPoints);
				var showingBehaviour = new SYDENOR.Common.UI.ViewContext.DefaultShowingBeahaviour(){FadeCoefficient = 0.9f};
				var result = await ViewContext.Show(_popup, linkedCts.Token, showingBehaviour);
				// The popup was closed: complete with the purchased amount and stop any running
				// break animation.
				if (result.IsCompleted)
				{
					Complete(_purchasedAmount);
					CancelAnimator();
				}
			}
			finally
			{
				_closePopupCts = null;
			}
		}
		private async void CancelAferDelay()
		{
			// The wait is 5000 milliseconds.
			await GameTimer.Wait(5000);
			OnPiggyBankQuickBuyPanelCanceled();
		}
		private void OnPiggyBankQuickBuyPanelCanceled()
		{
			_analytics.LogEvent(() => new PaymentPageUserActionCanceledEvent("", "", 0));
			if (!_buying)
			{
					_resultTcs.TrySetResult(0);
			}
		}
		protected override void OnDispose()
		{
		}
		protected override void OnStop()
		{
			// Unless the source is already resolved, this makes OnStart's await throw
			// OperationCanceledException.
			_resultTcs.TrySetCanceled();
			_popup.DisposeIfNotNull();
		}
		private void CancelAnimator()
		{
			// _animator is null outside the break animation, so the call does nothing then.
			_animator?.Cancel();
		}
	}
}
