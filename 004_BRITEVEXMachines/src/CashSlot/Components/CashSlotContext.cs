/*
 * Holds, in readonly fields set once by the constructor, the icon-index tables, icon replacement
 * mappings, per-engine icon lists, probabilities and reels-mode dictionaries that the cash slot
 * components read. The constructor stores each argument exactly as given, with no checks and no
 * copies, so null or mismatched arrays reach the readers unchanged. Because arrays and
 * dictionaries are reference types, the caller and this context share the same instances, and any
 * later change the caller makes is seen through these fields.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents
{
    /// <summary>
    /// Контекст для совместимости между машинами
    /// </summary>
    public class CashSlotContext
    {
        public readonly int[] FastCashIconIndexes;

        public readonly int[] FastCashIconRegularIndexes;
        public readonly int[] FastCashIconRespinIndexes;

        /// <summary>
        /// Иконки для замены, если движки тупят
        /// </summary>
        public readonly int[] FastCashIconFakeReelsRespinIndexes;

        public readonly int[] FastCashIconFakeReelsChangeTextIndexes;

        /// <summary>
        /// The target arrays hold one icon id per entry, while the jagged source arrays hold a
        /// whole array of icon ids per entry, for both the regular and respin replacement sets.
        /// </summary>
        public readonly int[] RegularSpinTargetIconReplace;
        public readonly int[][] RegularSpinSourceIconReplace;

        public readonly int[] ReSpinTargetIconReplace;
        public readonly int[][] ReSpinSourceIconReplace;

        public readonly int FakeIconId;
        /// <summary>
        /// Jagged array with one inner icon-id array per entry, so inner arrays may differ in
        /// length.
        /// </summary>
        public readonly int[][] IconIdsPerEngine;

        public readonly double[] FakeIconProbabilities;

        /// <summary>
        /// ID-иконок для hilow игры
        /// </summary>
        public readonly int[] HiLowIconIds;

        /// <summary>
        /// Возможные Id-ы режимов отрисовки барабанов: все движки работают по как обычно и каждый движок работает независимо
        /// </summary>
        public readonly Dictionary<string, int> DefaultReelsModeIds;
        /// <summary>
        /// Same shape as DefaultReelsModeIds. The matching dictionaries in CashSlotConstants map
        /// "regular" and "freespins" to 0 in the default set and to 1 in the independent set.
        /// </summary>
        public readonly Dictionary<string, int> IndependentReelsModeIds;
        

        /// <summary>
        /// All fifteen parameters are positional, and several share the type int[] or int[][], so
        /// two swapped arguments still compile and are stored without any error.
        /// </summary>
        public CashSlotContext(int[] fastCashIconIndexes,
                               int[] fastCashIconRegularIndexes,
                               int[] fastCashIconRespinIndexes,
                               int[] fastCashIconFakeReelsRespinIndexes,
                               int[] fastCashIconFakeReelsChangeTextIndexes,
                               int[] regularSpinTargetIconReplace,
                               int[][] regularSpinSourceIconReplace,
                               int[] reSpinTargetIconReplace,
                               int[][] reSpinSourceIconReplace,
                               int fakeIconId,
                               int[][] iconIdsPerEngine,
                               double[] fakeIconProbabilities,
                               int[] hiLowIconIds, 
                               Dictionary<string, int> defaultReelsModeIds, 
                               Dictionary<string, int> independentReelsModeIds)
        {
            FastCashIconIndexes = fastCashIconIndexes;

            FastCashIconRegularIndexes = fastCashIconRegularIndexes;
            FastCashIconRespinIndexes = fastCashIconRespinIndexes;
            FastCashIconFakeReelsRespinIndexes = fastCashIconFakeReelsRespinIndexes;
            FastCashIconFakeReelsChangeTextIndexes = fastCashIconFakeReelsChangeTextIndexes;

            /// контекст для переопределения иконок при Regular-игре
            RegularSpinTargetIconReplace = regularSpinTargetIconReplace;
            RegularSpinSourceIconReplace = regularSpinSourceIconReplace;

            /// контекст для переопределения иконок при Respin-игре
            ReSpinTargetIconReplace = reSpinTargetIconReplace;
            ReSpinSourceIconReplace = reSpinSourceIconReplace;

            FakeIconId = fakeIconId;

            IconIdsPerEngine = iconIdsPerEngine;
            FakeIconProbabilities = fakeIconProbabilities;
            HiLowIconIds = hiLowIconIds;

            DefaultReelsModeIds = defaultReelsModeIds;
            IndependentReelsModeIds = independentReelsModeIds;
        }
    }
}
