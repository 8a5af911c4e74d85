/*
 * Runs the piggy bank buy-and-break flow from a parent controller. It can first refresh piggy bank
 * state behind a loading overlay. It then opens a child BuyBreakPiggyBankController set up with
 * the location, silent flag and fullness. If that controller completes with a positive amount, the
 * amount is added to the session balance and the piggy bank is refreshed again. The method returns
 * true only in that case.
 */
using System.Threading.Tasks;
using SYDENOR.Common;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;

using ApplicationState = BRITEVEX.Shared.Analytics.EventStreaming.Events.ApplicationState;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.PiggyBank.Service;

namespace BRITEVEX.Shared
{
    public class BuyBreakPiggyBankCommand : CommandBase
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly GameSession _gameSession;
        private readonly IPiggyBankService _piggyBankService;

        public BuyBreakPiggyBankCommand(ControllerFactory controllerFactory, IOverlayFactory overlayFactory, GameSession gameSession, IPiggyBankService piggyBankService)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _gameSession = gameSession;
            _piggyBankService = piggyBankService;
        }

        public async Task<bool> Execute(ControllerBase controller, ApplicationState location=ApplicationState.Lobby, bool refresh=true, bool silent=true, bool isAutoInvokedBreaking=false)
        {
            var success = false;
            // The first refresh runs only when refresh is true and isAutoInvokedBreaking is false;
            // otherwise the child controller reads whatever piggy bank state the service already
            // holds.
            if (refresh && !isAutoInvokedBreaking)
            {
                using (_overlayFactory.Show(controller.ViewContext))
                {
                    await _piggyBankService.RefreshPiggyBank();
                    // If the controller was stopped during the refresh, the method returns false
                    // before opening the child controller, and the using block still disposes the
                    // overlay.
                    if (controller.StopToken.IsCancellationRequested)
                        return false;
                }
            }

            var buyPiggyBankResult = await controller.CreateAndAddController<BuyBreakPiggyBankController, double>(_controllerFactory, _overlayFactory,
                (c) =>
                {
                    c.UserLocation = location;
                    c.Silent = silent;
                    // This is read when the child controller is configured, after any first
                    // refresh, so it reflects refreshed state.
                    c.IsPiggyBankFull = _piggyBankService.IsPiggyBankFull;
                });
            // A result that did not complete, or that is zero or negative, leaves the balance
            // unchanged and returns false. For example, a result of 25.0 adds 25 to the balance
            // and returns true.
            if (buyPiggyBankResult.IsCompleted && buyPiggyBankResult.Result > 0f)
            {
                _gameSession.Balance += buyPiggyBankResult.Result;
                using (_overlayFactory.Show(controller.ViewContext))
                {
                    await _piggyBankService.RefreshPiggyBank();
                }
                success = true;
            }
            return success;
        }
    }
}
