/*
 * Immutable record of one configured icon. UiSettingsModelBuilder copies its id, description, slot
 * position and priority from a configuration Item.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class IconItem
   {
      public readonly FeatureIcon IconId;
      public readonly string Description;
      public readonly int Position;
      public readonly int Priority;

      public IconItem(FeatureIcon iconId, string description, int position, int priority)
      {
         IconId = iconId;
         Description = description;
         Position = position;
         Priority = priority;
      }
   }
}
