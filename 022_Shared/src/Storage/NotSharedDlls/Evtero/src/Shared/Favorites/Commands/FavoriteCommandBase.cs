/*
 * Base for the favorite add and remove commands. It holds the favorites service, the session's
 * games repository and a command factory, declares the Execute signature that subclasses
 * implement, and offers the server-error popup they show when a request fails.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.Favorites.Service;
using BRITEVEX.TextResources;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameModel = BRITEVEX.Games.API.Model.GameModel;

namespace BRITEVEX.Shared.Favorites.Commands
{
    public abstract class FavoriteCommandBase
    {
        protected readonly IOverlayFactory OverlayFactory;
        protected readonly IFavoritesService FavoritesService;
        protected readonly GamesRepository GamesRepository;

        private readonly ICommandFactory _commandFactory;

        protected FavoriteCommandBase(
            IFavoritesService favoritesService,
            GameSession gameSession,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory)
        {
            FavoritesService = favoritesService;
            // The repository reference is taken from the session once, at construction, so a later
            // replacement of gameSession.Games is not seen by this command.
            GamesRepository = gameSession.Games;
            OverlayFactory = overlayFactory;
            _commandFactory = commandFactory;
        }

        public abstract Task<bool> Execute(GameModel game, ControllerBase controller, IViewContext viewContext);

        /// <summary>
        /// Resolves a ContactSupportCommand on each call and runs it with the title, the favorites
        /// server-error text and the OK button resources, passing no popup settings or showing
        /// behavior; the returned task is that command's task.
        /// </summary>
        protected Task ShowFavoritesErrorPopup(ControllerBase controller, IViewContext viewContext)
        {
            var contactSupportCommand = _commandFactory.Get<ContactSupportCommand>();
            return contactSupportCommand.Execute(controller,
                new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Favorites_ServerError,
                    AppResources.Popups_btnName_Ok), viewContext,
                errorPopupSettings: null, showingBehavior: null);
        }
    }
}
