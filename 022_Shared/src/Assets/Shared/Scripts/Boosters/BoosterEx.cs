/*
 * Extension methods that turn a booster's remaining time into display text: a day count while at
 * least one whole day is left, otherwise an hours:minutes:seconds timer.
 */
using BRITEVEX.Shared.Boosters.Models;
using System;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Boosters
{
  public static class BoosterEx
  {
    private const int MaxDisplayDays = 99;
    public static string GetTimerString(this BoosterBase booster)
    {
      return string.Format("{0}:{1}:{2}", booster.Hours, booster.Minutes, booster.Seconds);
    }
    public static string GetDaysString(this BoosterBase booster)
    {
      // Shows Days plus one, capped at 99, so 90000 seconds left gives Days 1 and the text "2".
      return Math.Min(booster.Days + 1, MaxDisplayDays).ToString();
    }
    public static string GetYoursForString(this BoosterBase booster)
    {
      if (booster.Days > 0) return string.Format(AppResources.BoosterScene_YoursForDays, booster.GetDaysString());
      return GetTimerString(booster);
    }
  }
}
