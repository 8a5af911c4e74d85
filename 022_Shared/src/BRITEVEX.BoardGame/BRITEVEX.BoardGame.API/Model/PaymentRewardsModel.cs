/*
 * Maps payment options to bonus board rolls, matching by sku id and by price within a small
 * tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.BoardGame.API.Model {
    public class PaymentRewardsModel {
        private const double PriceTolerance = 0.005;

        public static readonly PaymentRewardsModel Empty = new PaymentRewardsModel(new KeyValuePair<PaymentOptionData, int>[0]);

        private readonly KeyValuePair<PaymentOptionData, int>[] _bonusRolls;

        public PaymentRewardsModel(IEnumerable<KeyValuePair<PaymentOptionData, int>> bonusRolls) {
            // Entries with a null key are dropped here, so the lookup can read Key fields without
            // null checks.
            _bonusRolls = bonusRolls.Where(r => r.Key != null).ToArray();
        }

        public int GetBoardBonus(PaymentOptionData option) {
            foreach (var rolls in _bonusRolls) {
                // The first match wins. For example, prices 4.99 and 4.994 differ by 0.004, which
                // is below 0.005, so they match. An unmatched option yields 0.
                if (rolls.Key.sku_id == option.sku_id && Math.Abs(rolls.Key.price - option.price) < PriceTolerance) {
                    return rolls.Value;
                }
            }

            return 0;
        }
    }
}
