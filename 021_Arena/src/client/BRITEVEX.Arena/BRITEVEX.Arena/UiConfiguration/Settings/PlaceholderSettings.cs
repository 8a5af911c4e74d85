/*
 * Wraps the filtered icon list built for one named placeholder.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class PlaceholderSettings
   {
      public readonly IconItem[] Icons;

      public PlaceholderSettings(IconItem[] icons)
      {
         Icons = icons;
      }
   }
}
