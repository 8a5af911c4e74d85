/*
 * Holds the left and right icon placeholders of the bottom panel. Empty is built by the private
 * constructor, so both of its sides are null.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class BottomPanelSettings
   {
      public static readonly BottomPanelSettings Empty = new BottomPanelSettings();

      public readonly PlaceholderSettings LeftSide;
      public readonly PlaceholderSettings RightSide;

      public BottomPanelSettings(PlaceholderSettings leftSide, PlaceholderSettings rightSide)
      {
         LeftSide = leftSide;
         RightSide = rightSide;
      }

      BottomPanelSettings() { }
   }
}
