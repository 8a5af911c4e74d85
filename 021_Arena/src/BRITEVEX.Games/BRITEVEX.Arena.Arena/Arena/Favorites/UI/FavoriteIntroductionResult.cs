/*
 * Lists results of the favorites introduction: closed, or a machine added.
 */
using BRITEVEX.Arena.Arena.Favorites.UI;

namespace BRITEVEX.Arena.Arena.Favorites.UI
{
    public enum FavoriteIntroductionResult
    {
        Closed,
        AddMachine
    }
}
