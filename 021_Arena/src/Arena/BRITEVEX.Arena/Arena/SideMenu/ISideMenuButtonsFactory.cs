/*
 * Turns configured icon items into side menu button views.
 */
namespace BRITEVEX.Arena.Arena.SideMenu
{
    using BRITEVEX.Arena.UiConfigurations.Settings;

    public interface ISideMenuButtonsFactory
    {
        SideMenuButtonView[] GetSideMenuButtons(IconItem[] items);
    }
}
