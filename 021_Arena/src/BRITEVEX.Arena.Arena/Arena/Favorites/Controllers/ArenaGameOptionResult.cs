/*
 * Lists outcomes of the arena game options popup: closed, resources deleted, or favorite added or
 * removed.
 */
namespace BRITEVEX.Arena.Arena.Favorites.Controllers
{
    public enum ArenaGameOptionResult
    {
        Closed,
        GameResourcesDeleted,
        GameAddedToFavorites,
        GameRemovedFromFavorites
    }
}
