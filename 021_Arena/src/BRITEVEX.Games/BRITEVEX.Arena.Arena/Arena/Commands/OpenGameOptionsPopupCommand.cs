/*
 * Handles a game long-tap by opening the game options popup. It first checks the game with
 * IsUserCanPlayGame and refreshes favorite machine ids from the games repository. It then shows
 * ArenaGameOptionsController as an overlay under the given controller. When the popup reports that
 * the game was removed from favorites and the controller is still running, it sends
 * GameRemovedFromFavoritesEvent through the controller.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using BRITEVEX.AutofacExtensions.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.Arena.Favorites;
using BRITEVEX.Arena.Arena.Favorites.Controllers;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.Shared.Favorites.Service;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Arena.Arena.Commands
{
	public class OpenGameOptionsPopupCommand : IGameLongTapActionCommand
    {
		[UsedImplicitly] private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("OpenGameOptionsPopupCommand");

        private readonly IGamesProvider _gamesProvider;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly IFavoritesService _favoritesService;
	    private readonly IControllerFactory _controllerFactory;
	    private readonly IOverlayFactory _overlayFactory;
        private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;

        public OpenGameOptionsPopupCommand(IGamesProvider gamesProvider,
            IUserInfoProvider userInfoProvider, IFavoritesService favoritesService,
		    IControllerFactory controllerFactory, IOverlayFactory overlayFactory, 
		    RemoteResourceManagerStrategy remoteResourceManagerStrategy)
        {
            _gamesProvider = gamesProvider;
            _userInfoProvider = userInfoProvider;
            _favoritesService = favoritesService;
	        _controllerFactory = controllerFactory;
	        _overlayFactory = overlayFactory;
            _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
        }

	    public async Task Execute(GameModel game, IControllerBase controller)
        {
            if (!IsUserCanPlayGame(game))
            {
                return;
            }

            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Favorites controller");
            // This is awaited before the popup opens, so the favorites service has been updated by
            // the time the popup's controller is created.
            await _favoritesService.UpdateFavoritesMachinesIds(_gamesProvider.GamesRepository);

            var favoritesPopupResult = await controller.CreateAndAddController<ArenaGameOptionsController, ArenaGameOptionResult>(_controllerFactory, _overlayFactory, c =>
		    {
                c.WithGame(game);
		    });

            // Only a completed task whose result is GameRemovedFromFavorites counts; closed,
            // deleted or added results send nothing.
            var weHaveAnyEventHandlers = favoritesPopupResult.IsCompleted &&
                                         favoritesPopupResult.Result == ArenaGameOptionResult.GameRemovedFromFavorites;

            // A cancelled StopToken means the controller is stopping, so no event is sent through
            // it.
            if (!controller.StopToken.IsCancellationRequested && weHaveAnyEventHandlers)
            {
                controller.DispatchDivingEvent(new GameRemovedFromFavoritesEvent(game));
            }
        }

	    private bool IsUserCanPlayGame(GameModel game)
	    {
		    var isDownloaded = _remoteResourceManagerStrategy.IsDownloaded(game.ResourceId);
		    // This is true when the game is neither embedded nor downloaded. Example: a
		    // non-embedded game that is not yet downloaded gives true here, so the method returns
		    // false and no popup opens; an embedded game passes this test whether or not it is
		    // downloaded.
		    var gameCanNotBeDeleted = !game.IsEmbedded && !isDownloaded;
		    return !gameCanNotBeDeleted && game.IsUnlocked(_userInfoProvider.UserLevel) && game.IsActiveOrDeveloper;
	    }
    }
}
