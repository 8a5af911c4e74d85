/*
 * Adds one game to the user's favorites through the favorites service. On success it updates the
 * local games repository and a favorites counter in gamer settings; on failure it shows the shared
 * error popup.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.Favorites.Service;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameModel = BRITEVEX.Games.API.Model.GameModel;

namespace BRITEVEX.Shared.Favorites.Commands
{
    public class AddGameToFavoriteCommand : FavoriteCommandBase
    {
        private readonly IGamerSettings _gamerSettings;

        public AddGameToFavoriteCommand(
            IFavoritesService favoritesService,
            GameSession gameSession,
            IOverlayFactory overlayFactory,
            IGamerSettings gamerSettings,
            ICommandFactory commandFactory)
            : base(favoritesService, gameSession, overlayFactory, commandFactory)
        {
            _gamerSettings = gamerSettings;
        }

        public override async Task<bool> Execute(GameModel game, ControllerBase controller, IViewContext viewContext)
        {
            bool result = await FavoritesService.AddMachinesToFavorite(new[] { game.GameId });
            if (result)
            {
                // The counter and the repository change only after the service reports success, so
                // a failed add leaves both as they were.
                _gamerSettings.GamesAddedToFavoritesCount.Value++;
                GamesRepository.AddFavoriteGame(game);
            }
            else if (!controller.StopToken.IsCancellationRequested)
            {
                // The popup is skipped once the controller's stop token is cancelled; false is
                // still returned either way.
                await ShowFavoritesErrorPopup(controller, viewContext);
            }

            return result;
        }
    }
}
