/*
 * Four favorite states, numbered 0 to 3 in declaration order.
 */
namespace BRITEVEX.Games.API.Model
{
    public enum FavoritesState
    {
        Hidden, Add, Added, Removed
    }
}
