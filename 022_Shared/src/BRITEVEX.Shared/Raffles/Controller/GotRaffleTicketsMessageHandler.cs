/*
 * Reacts to a got-tickets message by refreshing raffle data, loading the raffles remote assets,
 * then showing the tickets popup with the silver and gold counts from the message. It borrows the
 * owning controller's stop token and view context, so the work ends quietly if that controller
 * stops partway through.
 */
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Shared.Raffles.API;
using BRITEVEX.Shared.Raffles.Model;
using BRITEVEX.Shared.Raffles.Service;
using XLog;

namespace BRITEVEX.Shared.Raffles.Controller
{
    public class GotRaffleTicketsMessageHandler : GenericMessageHandler<GotRaffleTicketsMessageDto>
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IOverlayFactory _overlayFactory;
        private readonly SYDENOR.Common.Controllers.Infra.UIControllerBase _controller;
        private readonly IRafflesService _rafflesService;

        private static readonly Logger Logger =
            LogManager.Default.GetLogger("GotRaffleTicketsMessageHandler", null);

        public GotRaffleTicketsMessageHandler(IRemoteAssetsHandler assetsHandler, IOverlayFactory overlayFactory,
            SYDENOR.Common.Controllers.Infra.UIControllerBase controller, IRafflesService rafflesService, ICommandFactory commandFactory)
        {
            _assetsHandler = assetsHandler;
            _overlayFactory = overlayFactory;
            _controller = controller;
            _rafflesService = rafflesService;
            _commandFactory = commandFactory;
        }

        public override async Task HandleMessage(GotRaffleTicketsMessageDto message)
        {
            // Refresh runs first; the controller may stop while it is awaited, hence the check
            // right after it.
            await _rafflesService.RefreshRaffles();

            if (_controller.StopToken.IsCancellationRequested)
            {
                return;
            }

            var assetsLoaded =
                await _assetsHandler.RequestAndWait("raffles", _controller.StopToken, _controller.ViewContext,
                    _overlayFactory);

            // Checked again because the asset load is a second await, during which the controller
            // can also stop.
            if (_controller.StopToken.IsCancellationRequested)
            {
                return;
            }

            if (assetsLoaded)
            {
                // A ticket type missing from the dictionary leaves its count at the default value,
                // and the popup still shows with the other type.
                message.tickets.TryGetValue(TicketType.SILVER, out var silver);
                message.tickets.TryGetValue(TicketType.GOLD, out var gold);

                await _commandFactory.Get<ShowGotRaffleTicketsPopupCommand>().Execute(_controller, silver, gold);
            }
            else
            {
                // A failed load skips the popup with only a warning; the message is not retried.
                Logger.Warn("Assets have not been loaded correctly");
            }
        }
    }
}
