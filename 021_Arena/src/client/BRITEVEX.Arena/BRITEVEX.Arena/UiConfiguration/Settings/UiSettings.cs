/*
 * Pairs the bottom panel and side menu settings that UiSettingsModelBuilder builds from one
 * configuration. Both are fixed after construction.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class UiSettings
   {
      public readonly BottomPanelSettings BottomPanelSettings;
      public readonly SideMenuSettings SideMenuSettings;

      public UiSettings(BottomPanelSettings bottomPanelSettings, SideMenuSettings sideMenuSettings)
      {
         BottomPanelSettings = bottomPanelSettings;
         SideMenuSettings = sideMenuSettings;
      }
   }
}
