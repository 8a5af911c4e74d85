/*
 * Removes one game from the user's favorites through the favorites service, deletes it from the
 * local repository on success, and shows the shared error popup on failure.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Favorites.Service;
using BRITEVEX.Shared.Common.Model;
using GameModel = BRITEVEX.Games.API.Model.GameModel;

namespace BRITEVEX.Shared.Favorites.Commands
{
    public class RemoveGameFromFavoriteCommand : FavoriteCommandBase
    {
        public RemoveGameFromFavoriteCommand(
            IFavoritesService favoritesService,
            GameSession gameSession,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory) : base(favoritesService, gameSession, overlayFactory, commandFactory)
        {
        }

        public override async Task<bool> Execute(GameModel game, ControllerBase controller, IViewContext viewContext)
        {
            // The single game id is wrapped in an array because the service takes a batch of ids.
            bool result = await FavoritesService.RemoveMachinesFromFavorite(new[] { game.GameId });
            if (result)
            {
                GamesRepository.DeleteFavoriteGame(game);
            }
            else if (!controller.StopToken.IsCancellationRequested)
            {
                // No popup is shown once the controller's stop token is cancelled; the false
                // result is still returned.
                await ShowFavoritesErrorPopup(controller, viewContext);
            }

            return result;
        }
    }
}
