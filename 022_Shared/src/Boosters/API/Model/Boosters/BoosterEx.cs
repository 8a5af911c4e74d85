/*
 * Formats a booster's countdown as a clock string or a day count.
 */
using SM.Localization.API.PluralText;

namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public static class BoosterEx
    {
        private const int MaxDisplayDays = 99;

        /// <summary>
        /// Hours are not capped at 24, so 90000 seconds left shows as "25:00:00".
        /// </summary>
        public static string GetTimerString(this BoosterBase booster)
        {
            return $"{booster.Hours}:{booster.Minutes}:{booster.Seconds}";
        }

        /// <summary>
        /// Rounds days up by adding one, so 0 full days shows "1" and 98 shows "99". From 99 full
        /// days on, it shows "99+".
        /// </summary>
        public static string GetDaysString(this BoosterBase booster)
        {
            if (booster.Days < MaxDisplayDays)
                return (booster.Days + 1).ToString();
            else
                return MaxDisplayDays + "+";
        }

        public static string GetRemainingTimeWithIncrement(this BoosterBase booster, IPluralTextResolver textResolver)
        {
            // The day form is used only when at least one full day remains; otherwise the clock
            // string is returned.
            if (booster.Days > 0)
            {
                int days = booster.Days + 1;
                return string.Format(textResolver.Resolve(days), days.ToString());
            }
            return booster.GetTimerString();
        }
    }
}
