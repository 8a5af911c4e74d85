/*
 * Holds the side menu placeholder. Empty comes from the private constructor, so its SideMenu is
 * null.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class SideMenuSettings
   {
      public static readonly SideMenuSettings Empty = new SideMenuSettings();
      public readonly PlaceholderSettings SideMenu;
      public SideMenuSettings(PlaceholderSettings sideMenuSettings)
      {
         SideMenu = sideMenuSettings;
      }
      SideMenuSettings() { }
   }
}
