/*
 * Carries the built settings and whether they came from the embedded config.
 */
using BRITEVEX.Arena.UiConfigurations.Settings;

namespace BRITEVEX.Arena.UiConfigurations
{
   public class UiSettingsData
   {
      public UiSettings UiSettings;
      public bool IsLocal;
   }
}
