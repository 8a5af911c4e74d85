/*
 * Main menu view that exposes one MainMenuItem for each menu entry, the minimize and fullscreen
 * labels as strings, and a call to hide the pay table entry.
 */
namespace BRITEVEX.Arena.Panels.UI.TopPanelViews
{
    using BRITEVEX.Arena.Panels.MainMenu;

    public interface IMainMenuView
    {
        MainMenuItem InboxMenu { get; }

        MainMenuItem FullscreenMenu { get; }

        MainMenuItem RateUsMenu { get; }

        MainMenuItem SettingsMenu { get; }

        MainMenuItem VipBoxMenu { get; }

        MainMenuItem AboutMenu { get; }

        MainMenuItem PayTableMenu { get; }

        MainMenuItem LanguageMenu { get; }

        string MinimizeScreenMenuTxt { get; }

        string FullscreenMenuTxt { get; }

        void HidePayTableMenu();
    }
}
