/*
 * Declares a factory that creates favorites popups and exposes the tag of their assets.
 */
namespace BRITEVEX.Arena.Arena.Favorites.UI.Factory
{
    public interface IFavoritesPopupFactory
    {        
        IFavoritesPopup CreatePopup();

        string AssetsTag { get; }
    }
}
