/*
 * Booster benefit that maps a level's last digit to a multiplier. On construction it derives the
 * smallest and largest multipliers and the digit that holds the largest. These derived values are
 * cached in fields and exposed through read-only properties.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataLevelBoomBoosterModel : PaymentPageTemplateBenefitDataBoosterModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataLevelBoomBoosterModel Empty = new PaymentPageTemplateBenefitDataLevelBoomBoosterModel();

        /// <summary>
        /// The dictionary is the caller's own instance, so later edits change the map without
        /// updating the cached minimum and maximum.
        /// </summary>
        public readonly Dictionary<int, double> LevelLastDigitToMultipliers;

        private PaymentPageTemplateBenefitDataLevelBoomBoosterModel()
        {
            LevelLastDigitToMultipliers = new Dictionary<int, double>();
        }

        public PaymentPageTemplateBenefitDataLevelBoomBoosterModel(Dictionary<int, double> levelLastDigitToMultipliers, double duration): base(duration)
        {
            LevelLastDigitToMultipliers = levelLastDigitToMultipliers;
            FillMultipliers();
        }

        private void FillMultipliers()
        {
            // A null or empty map gives 1 for both multipliers and digit 0. Empty, made by the
            // private constructor, never runs this method, so its multipliers are 0.
            if (LevelLastDigitToMultipliers == null || LevelLastDigitToMultipliers.Count == 0)
            {
                _maxMultiplier = 1d;
                _minMultiplier = 1d;
                _levelLastDigitForMaxMultiplier = 0;
                return;
            }

            // Sorts by value, ascending. For {3: 1.5, 7: 2.0, 1: 1.2} the maximum is 2.0 at digit
            // 7 and the minimum is 1.2. OrderBy is stable, so on a tie for the largest value the
            // last entry in dictionary order wins.
            var sorted = LevelLastDigitToMultipliers.OrderBy(v => v.Value);
            _maxMultiplier = sorted.Last().Value;
            _minMultiplier = sorted.First().Value;
            _levelLastDigitForMaxMultiplier = sorted.Last().Key;
        }

        private int _levelLastDigitForMaxMultiplier;
        private double _maxMultiplier;
        private double _minMultiplier;

        public int LevelLastDigitForMaxMultiplier { get { return _levelLastDigitForMaxMultiplier; } }

        public double MaxMultiplier { get { return _maxMultiplier; } }

        public double MinMultiplier { get { return _minMultiplier; } }
    }
}
