/*
 * Updates the main menu items on a given main menu view.
 */
namespace BRITEVEX.Arena.Panels.MainMenu
{
    using BRITEVEX.Arena.Panels.UI.TopPanelViews;

    public interface IMainMenuConfigurator
    {
        void UpdateMenuItems(IMainMenuView mainMenuView);
    }
}
