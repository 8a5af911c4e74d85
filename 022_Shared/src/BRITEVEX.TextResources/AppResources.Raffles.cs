/*
 * Day and days timer labels for raffles, each given as a key getter plus a translating getter;
 * picking singular or plural is the caller's job.
 */
namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    public static string Raffles_Timer_DayField { get { return "Raffles_Timer_Day"; } }

    public static string Raffles_Timer_Day { get { return TranslateString(Raffles_Timer_DayField); } }

    public static string Raffles_Timer_DaysField { get { return "Raffles_Timer_Days"; } }

    public static string Raffles_Timer_Days { get { return TranslateString(Raffles_Timer_DaysField); } }
  }
}
