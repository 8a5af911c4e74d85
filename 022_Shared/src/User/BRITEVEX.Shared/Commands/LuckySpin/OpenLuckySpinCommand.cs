/*
 * Runs the lucky spin purchase flow after a payment, or resumes one left unfinished when
 * restoring. In restore mode, Execute fetches the user's bonuses from the API and takes the last
 * one of type "mgap_bonus". It then shows a confirmation popup with that bonus's original cost and
 * opens BuyLuckySpinController with the bonus id, multipliers and cost. Outside restore mode, the
 * controller opens only when a session feature enables the mini game for the kind of purchase: a
 * personal offer or a plain purchase. Each skipped path returns BuyLuckySpinResult.Empty, as does
 * a controller that does not complete.
 */
namespace BRITEVEX.Shared.LuckySpin
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using API.Bonus;
    using API.Model.Lobby;
    using API.Model.LuckySpin;
    using Analytics.EventStreaming.Events;
    using Common.Model;
    using Common.Views.Overlays;
    using Controller;
    using Logging;
    using Evtero.Ext;
    using Payments.Controller;
    using Payments.View;
    using Resources;
    using SYDENOR.Common;
    using Core;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.UI;
    using XLog;

    public class OpenLuckySpinCommand : CommandBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("OpenLuckySpinCommand");
        private readonly IOverlayFactory _overlayFactory;
        private readonly ILuckySpinBonusApi _luckySpinBonusApi;
        private readonly ControllerFactory _controllerFactory;
        private readonly GameSession _gameSession;
        private readonly PaymentPopups _paymentPopups;
        private readonly UIFactory _uiFactory;

        public OpenLuckySpinCommand(
            IOverlayFactory overlayFactory,
            ILuckySpinBonusApi luckySpinBonusApi,
            ControllerFactory controllerFactory,
            GameSession gameSession,
            PaymentPopups paymentPopups,
            UIFactory uiFactory)
        {
            _overlayFactory = overlayFactory;
            _luckySpinBonusApi = luckySpinBonusApi;
            _controllerFactory = controllerFactory;
            _gameSession = gameSession;
            _paymentPopups = paymentPopups;
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// When no viewContext is passed, the controller's own ViewContext is used for every popup
        /// and for the child controller.
        /// </summary>
        public async Task<BuyLuckySpinResult> Execute(
            ControllerBase controller,
            bool isRestore,
            ApplicationState applicationState,
            double cost,
            string transactionId,
            string personalOfferId = null,
            IViewContext viewContext = null)
        {
            Log.Info(LogCategory.Feature, "Executing command...");
            var viewContext_ = viewContext ?? controller.ViewContext;

            // These are the values used outside restore mode: bonus id 0, no multipliers, the
            // passed cost, and IsRestore false.
            long bonusId = 0L;
            double[] multipliers = null;

            var bonusCost = cost;
            var bonusRestore = false;

            if (isRestore)
            {
                Log.Info(LogCategory.Feature | LogCategory.Api, "Get user bonuses");
                UserBonus bonus = null;
                try
                {
                    var bonuses = await _luckySpinBonusApi.GetUserBonuses();
                    // LastOrDefault picks the latest matching entry. The match uses a
                    // current-culture, case-insensitive comparison, so a different letter case
                    // also matches. An empty list leaves bonus null.
                    bonus = bonuses.LastOrDefault(b => b.bonusType.Equals("mgap_bonus", StringComparison.CurrentCultureIgnoreCase));
                }
                catch (AppException ex)
                {
                    // An AppException is only logged and leaves bonus null, so the flow ends with
                    // Empty below. Other exception types are not caught here.
                    Log.Error(LogCategory.Feature | LogCategory.Api, "Error checking mgap bonus recovery", ex);
                }

                // This also stops the flow if the controller was cancelled while the API call was
                // awaited.
                if (bonus == null || controller.StopToken.IsCancellationRequested)
                {
                    return BuyLuckySpinResult.Empty;
                }

                bonusId = bonus.bonusId;
                multipliers = bonus.bonusInfo.multipliers;
                // A restore uses the cost recorded on the original transaction, not the cost
                // argument.
                bonusCost = bonus.bonusInfo.origTransactionCost;
                bonusRestore = true;

                // The buy controller is created only after this awaited popup task finishes.
                await ShowRestorePurchasePopup(controller, bonusCost, viewContext_);
            }

            // For example, if only MiniGameAfterPurchase is enabled and personalOfferId is set,
            // both feature checks fail and a non-restore call returns Empty. Restore calls always
            // pass this check.
            if (!(_gameSession.Features.Contains(GameFeature.MiniGameAfterPersonalOffer) && personalOfferId != null)
                && !(_gameSession.Features.Contains(GameFeature.MiniGameAfterPurchase) && personalOfferId == null)
                && !isRestore)
            {
                // no need to perform buy mgap check
                return BuyLuckySpinResult.Empty;
            }

            var buyResultOp = await controller.CreateAndAddController<BuyLuckySpinController, BuyLuckySpinResult>(_controllerFactory, _overlayFactory, (c) =>
            {
                c.IsRestore = bonusRestore;
                c.BonusId = bonusId;
                c.Multipliers = multipliers;
                c.Cost = bonusCost;
                c.OriginalTransactionId = transactionId;
                c.UserLocation = applicationState;
                c.PersonalOfferId = personalOfferId;
            }, viewContext: viewContext_);

            // If the controller's operation did not complete, its result is ignored.
            if (!buyResultOp.IsCompleted)
            {
                return BuyLuckySpinResult.Empty;
            }

            var buyResult = buyResultOp.Result;
            // Only a restore with a positive amount shows the success popup with the original
            // cost, and the result is then marked AlreadyCollected.
            if (isRestore && buyResult.Amount > 0)
            {
                await _paymentPopups.ShowSuccessPopup(
                    controller, buyResult.Amount,
                    bonusCost,
                    buyResult.SrPoints,
                    viewContext_);
                buyResult.AlreadyCollected = true;
            }

            return buyResult;
        }

        /// <summary>
        /// The message embeds the cost after ToCommaSeparatedStringWithFractional formatting. The
        /// Start button closes the popup with CloseModes.Completed.
        /// </summary>
        private Task ShowRestorePurchasePopup(ControllerBase controller, double cost, IViewContext viewContext = null)
        {
            var viewContext_ = viewContext ?? controller.ViewContext;

            var message = string.Format(@"Your ${0} purchase is confirmed!
The coin package has already been added to your balance.
Click start to begin your Lucky Spin Game.", cost.ToCommaSeparatedStringWithFractional());

            return controller.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsSuccess(
                AppResources.Popups_title_SuccessEMark,
                message,
                AppResources.Popups_btnName_Start,
                CloseModes.Completed),
                viewContext_);
        }
    }
}
