/*
 * Creates the game options popup and names the asset tag that must be loaded before CreatePopup is
 * called. ArenaGameOptionsController waits on that tag first.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.Arena.Arena.Favorites.UI.Factory
{
    public class FavoritesPopupFactory : IFavoritesPopupFactory
    {
        private readonly UIFactory _uiFactory;

        public FavoritesPopupFactory(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        public string AssetsTag => "favorites_popup";

        public IFavoritesPopup CreatePopup()
        {
            return _uiFactory.CreateAndInitialize<ArenaGameOptionsPopup>();
        }
    }
}
