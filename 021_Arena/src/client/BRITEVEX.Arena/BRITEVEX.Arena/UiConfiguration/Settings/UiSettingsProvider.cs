/*
 * Keeps the settings from the last non-null UiSettingsData passed to Set and hands out their
 * parts. Before that, the getters return the Empty instances, whose placeholders are null.
 */
using static BRITEVEX.Arena.Panels.Bottom.FaceliftBottomPanel;

namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class UiSettingsProvider : IUiSettingsProvider
   {
      /// <summary>
      /// Set to Local or Remote from the data's IsLocal flag. Until Set runs it holds the enum's
      /// default value.
      /// </summary>
      public UiConfigLoadingStatus IsLocal { get; private set; }
      BottomPanelSettings _bottomPanelSettings = BottomPanelSettings.Empty;
      SideMenuSettings _sideMenuSettings = SideMenuSettings.Empty;
      
      public BottomPanelSettings GetBottomPanelSettings()
      {
         return _bottomPanelSettings;
      }

      /// <summary>
      /// Returns null for any Position other than Left and Right. It also returns null for either
      /// side while the Empty bottom panel is still in place.
      /// </summary>
      public PlaceholderSettings GetBottomSettingForPosition(Position position)
      {
         switch (position)
         {
            case Position.Left:
               return _bottomPanelSettings.LeftSide;
            case Position.Right:
               return _bottomPanelSettings.RightSide;
         }

         return null;
      }

      public SideMenuSettings GetSideMenuSettings()
      {
         return _sideMenuSettings;
      }
      
      public void Set(UiSettingsData uiSettings)
      {
         // A null argument is ignored, so the previously stored settings and status stay in place.
         if (uiSettings != null)
         {
            IsLocal = uiSettings.IsLocal ? UiConfigLoadingStatus.Local : UiConfigLoadingStatus.Remote;
            _bottomPanelSettings = uiSettings.UiSettings.BottomPanelSettings;
            _sideMenuSettings = uiSettings.UiSettings.SideMenuSettings;            
         }
      }
   }
}
