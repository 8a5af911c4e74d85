/*
 * Adds two localized bottom-panel strings to AppResources. Each ...Field property returns the
 * lookup key, and its partner passes that key to TranslateString on every read.
 */
namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    public static string Facelift_Slot_Bottom_Panel_Ways_CountField { get { return "Facelift_Slot_Bottom_Panel_Ways_Count"; } }

    public static string Facelift_Slot_Bottom_Panel_Ways_Count { get { return TranslateString(Facelift_Slot_Bottom_Panel_Ways_CountField); } }

    public static string Facelift_Slot_Bottom_Panel_Lines_Count_With_FeatureField { get { return "Facelift_Slot_Bottom_Panel_Lines_Count_With_Feature"; } }

    public static string Facelift_Slot_Bottom_Panel_Lines_Count_With_Feature { get { return TranslateString(Facelift_Slot_Bottom_Panel_Lines_Count_With_FeatureField); } }
  }
}
