/*
 * Orders IconsInfo items first by a caller-supplied special test, then by a caller-supplied
 * tie-break. The static position comparisons are ready-made tie-breaks; each takes the
 * ComparisonInfo that Compare builds.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.Slot.Icons;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    public class CustomizeableIconComparer : IComparer<IconsInfo>
    {
        private readonly Func<IconsInfo, bool> _specialCheckFunc;
        private readonly Func<ComparisonInfo, int> _bothSpecialFunc;

        public CustomizeableIconComparer(Func<IconsInfo, bool> specialCheckFunc, Func<ComparisonInfo, int> bothSpecialFunc)
        {
            _specialCheckFunc = specialCheckFunc;
            _bothSpecialFunc = bothSpecialFunc;
        }

        public int Compare(IconsInfo a, IconsInfo b)
        {
            var aSpecial = _specialCheckFunc.Invoke(a);
            var bSpecial = _specialCheckFunc.Invoke(b);

            if (aSpecial == bSpecial)
            {
                // Both icons have the same status, so the second function alone decides the order.
                // It receives both flags as well as both icons.
                return _bothSpecialFunc.Invoke(new ComparisonInfo(a, b, aSpecial, bSpecial));
            }

            // The statuses differ, so the special icon compares greater. An ascending sort
            // therefore puts every special icon after every non-special one.
            return aSpecial ? 1 : -1;
        }

        public static int CompareIconsX(ComparisonInfo info)
        {
            var cmp = info.A.Position.X.CompareTo(info.B.Position.X);
            return cmp;
        }

        public static int CompareIconsY(ComparisonInfo info)
        {
            var cmp = info.A.Position.Y.CompareTo(info.B.Position.Y);
            return cmp;
        }

        public static int CompareIconsYandX(ComparisonInfo info)
        {
            var cmp = info.A.Position.Y.CompareTo(info.B.Position.Y);
            if (cmp == 0)
                cmp = info.A.Position.X.CompareTo(info.B.Position.X);
            return cmp;
        }

        public static int CompareIconsInvertYandX(ComparisonInfo info)
        {
            // Comparing B to A on Y gives descending Y; for example, A.Y=1 and B.Y=3 yields 1, so
            // A sorts after B. Ties on Y still fall back to ascending X.
            var cmp = info.B.Position.Y.CompareTo(info.A.Position.Y);
            if (cmp == 0)
                cmp = info.A.Position.X.CompareTo(info.B.Position.X);
            return cmp;
        }
    }
}
