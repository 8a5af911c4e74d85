/*
 * Registers favorites: add and remove commands, an API and service shared per authenticated
 * session, an arena model builder, a game icon view and a popup factory. Commands and builders are
 * created anew on each resolve.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Favorites.Commands;
using BRITEVEX.Shared.Favorites.API;
using BRITEVEX.Shared.Favorites.Service;
using BRITEVEX.Arena.Arena.ModelBuilder;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using BRITEVEX.Arena.Arena.Favorites.Commands;
using BRITEVEX.Arena.Arena.Favorites.UI.Factory;
using BRITEVEX.Arena.Arena.Arena;

namespace BRITEVEX.Arena.CompositionModules
{
    public class FavoritesModule : IModuleBootstrapper
    {
        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<AddGameToFavoriteCommand>();
            builder.RegisterType<RemoveGameFromFavoriteCommand>();
            // The API and service are exposed only through their interfaces, so resolving the
            // concrete FavoritesApi or FavoritesService fails. Within one "Authenticated" scope,
            // every consumer gets the same instance.
            builder.RegisterType<FavoritesApi>().As<IFavoritesApi>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<FavoritesService>().As<IFavoritesService>().InstancePerMatchingLifetimeScope("Authenticated");
            
            builder.RegisterType<FavoritesArenaModelBuilder>();
            // ExternallyOwned keeps the container from disposing the view; whoever creates it must
            // release it.
            builder.RegisterType<GameIconFavoritesView>().ExternallyOwned();
            builder.RegisterType<HandleFavoritesDummyClickedCommand>();
            builder.RegisterType<FavoritesPopupFactory>().As<IFavoritesPopupFactory>();
        }
    }
}
