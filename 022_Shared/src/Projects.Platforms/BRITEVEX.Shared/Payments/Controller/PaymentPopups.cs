/*
 * Picks and shows the popup that follows an in-app purchase, for both failed and successful
 * payments. ChooseAndShowPurchaseFailedPopup reads the payment's purchase error, verification
 * status and transaction status to pick one of the failure popups. Most failure popups await
 * SwitchContext.To on the game and then build a popup through the UI factory, shown by the
 * controller with the overlay factory. The success methods choose between a social-rewards popup
 * and a plain result popup based on the session flag. All collaborators are injected once and
 * shared by every method.
 */
using System;
using System.Threading.Tasks;
using InAppPurchases;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class PaymentPopups
	{
	    private readonly Game _game;
	    private readonly UIFactory _uiFactory;
	    private readonly IOverlayFactory _overlayFactory;
	    private readonly GameSession _gameSession;
	    private readonly LoyaltyService _loyaltyService;
	    private readonly TrsService _trsService;
	    private readonly CommandFactory _commandFactory;
	    private readonly BenefitsUICustomizer _benefitsUiCustomizer;
	    private readonly BalanceUpdater _balanceUpdater;

	    /// <summary>
	    /// Stores the injected collaborators as they are, with no null checks, so a null argument
	    /// only fails when a method first uses it.
	    /// </summary>
	    public PaymentPopups(Game game, UIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession, LoyaltyService loyaltyService, TrsService trsService, CommandFactory commandFactory, BenefitsUICustomizer benefitsUiCustomizer, BalanceUpdater balanceUpdater)
        {
            _game = game;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _gameSession = gameSession;
            _loyaltyService = loyaltyService;
            _trsService = trsService;
            _commandFactory = commandFactory;
            _benefitsUiCustomizer = benefitsUiCustomizer;
            _balanceUpdater = balanceUpdater;
        }

	    public async Task ChooseAndShowPurchaseFailedPopup(ControllerBase controller, IPayment payment)
        {
            // A payment with no purchase object gets the generic failure popup, the same as an
            // unlisted error code in the final branch.
            if (payment.Purchase == null)
            {
                await ShowPurchaseFailedPopup(controller);
            }
            else if (payment.Purchase.Error == PurchaseError.NONE)
            {
                // With no store error, the choice rests on verification. FAIL shows a popup only
                // for transaction statuses outside the three listed ones; for example, FAIL with
                // "FORCE_CLOSE" shows nothing. Any verification status other than FAIL or
                // IN_PROGRESS also shows nothing.
                if(payment.VerifyStatus == VerifyStatus.FAIL)
                {
                    if (payment.TransactionStatus != "FORCE_CLOSE" && payment.TransactionStatus != "TRANSACTION_NOT_FOUND" && payment.TransactionStatus != "FULFILLED_EXTERNALLY")
                    {
                        await ShowPurchaseVerificationFailedPopup(controller);
                    }
                }
                else if(payment.VerifyStatus == VerifyStatus.IN_PROGRESS)
                {
                    await ShowRetryingVerificationPopup(controller);
                }
            }
            else if (payment.Purchase.Error == PurchaseError.PAYMENT_NOT_ALLOWED)
            {
                await ShowPaymentsRestrictedPopup(controller);
            }
            else if (payment.Purchase.Error == PurchaseError.UNKNOWN_ERROR || payment.Purchase.Error == PurchaseError.GOOGLE_BILLING_UNAVAILBLE || payment.Purchase.Error == PurchaseError.ERROR_ON_PURCHASE_FLOW)
            {
                await ShowGenericPurchaseFailedPopup(controller, AppResources.UnknownItunesStoreError);
            }
            else if (payment.Purchase.Error == PurchaseError.IAB_NOT_READY)
            {
                // An error of IAB_NOT_READY uses the small one-button popup rather than the medium
                // result popup.
                await ShowSmallGenericPopup(controller, AppResources.Popups_title_OopsEMark_upper, AppResources.Popups_message_ItIsAppearsYouAreLoggedOut, AppResources.Popups_btnName_Ok);
            }
            else
            {
                await ShowPurchaseFailedPopup(controller);
            }
        }
	    /// <summary>
	    /// Builds a four-line message joined with CRLF, and that message includes the not-charged
	    /// line. The popup is created inside a factory lambda, so it is only constructed when
	    /// CreateAndShowPopup invokes it.
	    /// </summary>
	    public async Task ShowPurchaseFailedPopup(ControllerBase controller)
        {    
            await SwitchContext.To(_game);
            await controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsMediumOops(AppResources.Popups_title_OopsWithDots, 
                AppResources.Popups_line_MiddleofPurchase + "\r\n" + AppResources.Popups_line_ButItNotGoThrough + "\r\n" + AppResources.YouWereNotCharged + "\r\n" + AppResources.Popups_line_PleaseTryAgain, 
                AppResources.Popups_btnName_Ok));
        }

	    /// <summary>
	    /// Uses the same medium popup and title as the generic failure, but the message comes from
	    /// the caller unchanged.
	    /// </summary>
	    public async Task ShowGenericPurchaseFailedPopup(ControllerBase controller, string message)
        {
            await SwitchContext.To(_game);
            await controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsMediumOops(AppResources.Popups_title_OopsWithDots, message, 
                AppResources.Popups_btnName_Ok));
        }

	    public async Task ShowSmallGenericPopup(ControllerBase controller, string title, string message, string button)
        {
            await SwitchContext.To(_game);
            await controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<SmallGenericPopup>().WithOneButton(button, title).WithText(message));
        }

	    public async Task ShowPaymentsRestrictedPopup(ControllerBase controller)
        {
            await SwitchContext.To(_game);
            await controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsMediumOops(AppResources.Popups_title_OopsWithDots, 
                AppResources.Popups_message_ItIsImpossibleToMakePaymentsWithDevice, 
                AppResources.Popups_btnName_Ok));
        }

	    /// <summary>
	    /// Uses the failure text without the not-charged line, leaving three lines. It is
	    /// protected, so callers outside the class reach it only through
	    /// ChooseAndShowPurchaseFailedPopup.
	    /// </summary>
	    protected async Task ShowPurchaseVerificationFailedPopup(ControllerBase controller)
        {
            await SwitchContext.To(_game);
            await controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsMediumOops(AppResources.Popups_title_OopsWithDots, 
                AppResources.Popups_line_MiddleofPurchase + "\r\n" + AppResources.Popups_line_ButItNotGoThrough + "\r\n" + AppResources.Popups_line_PleaseTryAgain, 
                AppResources.Popups_btnName_Ok));
        }

	    /// <summary>
	    /// Shown while verification is still in progress. It uses a different title and a four-line
	    /// restart message.
	    /// </summary>
	    protected async Task ShowRetryingVerificationPopup(ControllerBase controller)
        {
            await SwitchContext.To(_game);
            await controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsMediumOops(AppResources.Popups_title_AlmostThereEMark, 
                AppResources.Popups_line_PleaseRestart + "\r\n" + AppResources.Popups_line_ToCompleteYour + "\r\n" + AppResources.Popups_line_IfYouDoNot + "\r\n" + AppResources.Popups_line_ShortlyAfter, 
                AppResources.Popups_btnName_Ok));
        }

	    /// <summary>
	    /// The view context passed in wins; if it is null, the controller's own view context is
	    /// used for showing the popup and for the status-click command. Unlike the failure popups,
	    /// this method does not await SwitchContext before showing.
	    /// </summary>
	    public async Task ShowSuccessPopup(ControllerBase controller, double amount, double cost, int srPoints, IViewContext viewContext = null)
        {
            var currentViewContext = viewContext??controller.ViewContext;

            // The && short-circuits, so the package request runs only when the session flag is on.
            // If the request returns false, the plain success popup is shown instead.
            if (_gameSession.IsTrsEnabled && await _commandFactory.Get<RequestPackageCommand>().For<SuccessPaymentPopup>().Execute(controller.StopToken, currentViewContext)) // if TRS enabled, choose TRS+Payment popup
            {
                Action runUpdateBalance = null;

                //Closure here
                using (var popup = _uiFactory.CreateAndInitialize<SuccessPaymentPopup>())
                {
                    popup.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, srPoints, _loyaltyService.IsMaintenance || _trsService.IsMaintenance);
                    // The local starts null, so the lambda is always created here; the ?? only
                    // keeps it in the local. The balance is read when the action runs, not when it
                    // is built. For example, a balance of 1000 and an amount of 500 gives an
                    // update to 1500, animated over the popup's own duration.
                    popup.RunUpdateBalance = runUpdateBalance ?? (runUpdateBalance = () => {
                        _balanceUpdater.UpdateBalance(_gameSession.Balance + amount, popup.BalanceAnimDuration);
                    });
                    _benefitsUiCustomizer.ApplyBenefits(popup);

                    Action statusClicked = null;
                    // The handler is async void, so the controller does not await the widget
                    // command and any exception it throws is not seen here.
                    popup.StatusClicked += statusClicked??(statusClicked = async () =>
                    {
                        await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(controller, currentViewContext);
                    });

                    // Shows the popup with the coin amount, the controller's stop token and a null
                    // showing behaviour, and waits until the show completes.
                    await currentViewContext.Show(popup.WithCoinsAmount(amount), controller.StopToken, new NullShowingBeahaviour()); // show
                }
            }
            else // else show default Payments success popup
            {
                await CreateAndShowPaymentResult(controller, amount, cost, currentViewContext);
            }
        }

        /// <summary>
        /// Formats the message with the comma-separated amount and the raw cost. The popup closes
        /// in the Completed mode and is shown in the chosen view context rather than the default
        /// one.
        /// </summary>
        private Task CreateAndShowPaymentResult(ControllerBase controller, double amount, double cost, IViewContext currentViewContext)
        {
            return controller.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsSuccess(
                    AppResources.Popups_title_SuccessEMark,
                    String.Format(AppResources.Popups_message_YouPurchasedNRenvatraCoinsForMFormat, amount.ToCommaSeparatedString(), cost),
                    AppResources.Popups_btnName_Ok,
                    CloseModes.Completed), currentViewContext);
        }

        /// <summary>
        /// Only the flag-on path exists, so a disabled session shows no boosters popup at all. This
        /// path sets no balance update and skips the package request used by the coin popup.
        /// </summary>
        public async Task ShowSuccessBoostersPopup(ControllerBase controller, BoosterTypes boosterType, int seconds, double cost, int srPoints, IViewContext viewContext = null)
        {
            var currentViewContext = viewContext ?? controller.ViewContext;

            if (_gameSession.IsTrsEnabled)
            {
                using (var popup = _uiFactory.CreateAndInitialize<SuccessPaymentPopup>())
                {
                    popup.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, srPoints, _loyaltyService.IsMaintenance || _trsService.IsMaintenance);
                    _benefitsUiCustomizer.ApplyBenefits(popup);

                    Action statusClicked = null;
                    popup.StatusClicked += statusClicked ?? (statusClicked = async () =>
                    {
                        await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(controller, currentViewContext);
                    });

                    // Passes null as the showing behaviour, where the coin popup passes a
                    // null-behaviour object.
                    await currentViewContext.Show(popup.AsBoosters(boosterType, seconds), controller.StopToken, null); // show
                }
            }
        }
	}
}
