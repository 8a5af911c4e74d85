/*
 * Blends two strings for an animated text change: as amount rises, characters from value2 replace
 * those of value1, working from the right. Null inputs count as empty strings.
 */
using System;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Arena.UiConfigurations;
using BRITEVEX.Machines;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    public static class XpUpdateAnimation
    {
        public static string LinearInterpolation(string value1, string value2, float amount)
        {
            string val_1 = value1 ?? String.Empty;
            string val_2 = value2 ?? String.Empty;

            // Example: value1 "100", value2 "2500", amount 0.75 gives len_2 = round(4 * 0.75) = 3,
            // part_1 "" and part_2 "500", so the result is "500". With amount 1 the result is
            // "2500". Math.Round rounds halves to even by default, so 2.5 becomes 2.
            int len_2 = (int) Math.Round(Math.Max(val_1.Length, val_2.Length) * amount);

            string part_1 = val_1.Substring(0, Math.Max(val_1.Length - len_2, 0));
            string part_2 = val_2.Substring(Math.Max(val_2.Length - len_2, 0), Math.Min(len_2, val_2.Length));

            return part_1 + part_2;
        }
    }
}
