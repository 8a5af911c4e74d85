/*
 * Holds UI settings given through Set and serves bottom panel settings, per-position placeholder
 * settings and side menu settings.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
    using static BRITEVEX.Arena.Panels.Bottom.FaceliftBottomPanel;

    public interface IUiSettingsProvider
    {
        BottomPanelSettings GetBottomPanelSettings();

        PlaceholderSettings GetBottomSettingForPosition(Position position);

        SideMenuSettings GetSideMenuSettings();

        void Set(UiSettingsData uiSettings);
        /// <summary>
        /// Returns a UiConfigLoadingStatus rather than a bool; in that type, Local and Embeded
        /// share one value.
        /// </summary>
        UiConfigLoadingStatus IsLocal { get; }
    }
}
