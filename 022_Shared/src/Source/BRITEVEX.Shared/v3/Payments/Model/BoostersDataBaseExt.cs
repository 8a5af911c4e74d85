/*
 * Extension helpers for booster data: JSON text for logging, a check that the level-boom table has
 * entries, and reading the largest and smallest multiplier from that table. The getter falls back
 * to multipliers of 1 and digit 0 when the table is null or empty.
 */
using System;
using Newtonsoft.Json;
using BRITEVEX.Boosters.API.Model;
using XLog;

namespace BRITEVEX.Shared.Payments.Model
{
    public static class BoostersDataBaseExt
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BoostersDataBaseExt));

        public static string Format(this BoostersDataBase data) => JsonConvert.SerializeObject(data);

        public static bool IsCorrectDataForLevelBoom(this BoostersDataBase data) =>
            data?.levelLastDigitToMultipliers != null && data.levelLastDigitToMultipliers.Count > 0;

        public static void GetParametersForLevelBoom(this BoostersDataBase data,
            out double multiplier, 
            out double secondMultiplier, 
            out int lastDigit)
    {
            if (!IsCorrectDataForLevelBoom(data))
            {
                Log.Error("Can not get LevelBoom parameters");
                multiplier = 1;
                secondMultiplier = 1;
                lastDigit = 0;
            }
            else
            {
                // Start values chosen so the first entry replaces both the maximum and the
                // minimum.
                multiplier = double.MinValue;
                secondMultiplier = double.MaxValue;
                lastDigit = -1;

                foreach (var item in data.levelLastDigitToMultipliers)
                {
                    // The strict comparison keeps the first enumerated key on ties. Example: {3:
                    // 2.0, 7: 5.0, 1: 1.5} gives multiplier 5.0, lastDigit 7 and secondMultiplier
                    // 1.5.
                    if (multiplier < item.Value)
                    {
                        multiplier = item.Value;
                        lastDigit = item.Key;
                    }

                    secondMultiplier = Math.Min(secondMultiplier, item.Value);
                }
            }
        }
    }
}
