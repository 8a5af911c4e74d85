/*
 * Shows a popup announcing newly received silver and golden raffle tickets, but only after the
 * "raffles" remote assets have loaded. If the player picks OpenRafflesScreen, the raffles screen
 * opens on its tickets view while the view context is still locked.
 */
namespace BRITEVEX.Shared.Raffles.Controller
{
    using System;
    using System.Threading.Tasks;
    using AutofacExtensions.Factories;
    using BRITEVEX.AutofacExtensions.Controllers;
    using SYDENOR.Common.Controllers.Services;
    using Command;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.View;
    using RemoteResourcesExtensions.Assets;
    using Core.Utils;
    using XLog;

    public class ShowGotRaffleTicketsPopupCommand
    {
        private static readonly Logger Logger = LogManager.Default.GetLogger(nameof(ShowGotRaffleTicketsPopupCommand));

        private readonly ICommandFactory _commandFactory;
        private readonly UIFactory _uiFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;

        public ShowGotRaffleTicketsPopupCommand(UIFactory uiFactory, ICommandFactory commandFactory, IRemoteAssetsHandler assetsHandler)
        {
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
            _assetsHandler = assetsHandler;
        }

        public async Task Execute(UIControllerBase controller, int silverTicketsAmount, int goldenTicketsAmount)
        {
            // Waiting is tied to the controller's StopToken; a false result logs a warning and
            // shows nothing.
            if (!await _assetsHandler.RequestAndWait("raffles", controller.StopToken))
            {
                Logger.Warn("Assets loading failed");
                return;
            }

            // This is checked again because the controller may have stopped while the assets were
            // loading.
            if (controller.StopToken.IsCancellationRequested)
            {
                Logger.Debug("Controller has stoped");
                return;
            }

            var popup = await TaskUtils.Run(() => _uiFactory.CreateAndInitialize<UI.RafflesGotTicketsPopup>());
            popup.Setup(silverTicketsAmount, goldenTicketsAmount);

            Logger.Debug($"Show popup: {nameof(UI.RafflesGotTicketsPopup)}");
            // The locked context is kept for both the popup and any raffles screen opened from it.
            using (var context = await controller.ViewContext.Lock(controller.StopToken))
            {
                var popupResult = await controller.ShowPopup(popup, context, UI.RafflesGotTicketsPopup.ShowingBehavior, controller.StopToken);

                if (popupResult.IsCompleted && popupResult.Result == UI.RafflesGotTicketsPopup.Result.OpenRafflesScreen)
                {
                    // The three-argument overload passes the locked context, so the screen is
                    // created in it rather than in controller.ViewContext.
                    await _commandFactory.Get<OpenRafflesScreenCommand>().Execute(controller, UI.RafflesScreenStateMachine.Trigger.ShowTickets, context);
                }
            }

            // The popup is disposed only after the lock is released and any raffles screen opened
            // from it has closed.
            popup.Dispose();
        }
    }
}
