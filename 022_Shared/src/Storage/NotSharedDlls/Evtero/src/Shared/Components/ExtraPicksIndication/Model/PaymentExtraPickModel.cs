/*
 * Holds extra-pick rewards keyed by option id with an availability flag, plus a shared Empty
 * instance that has no rewards and reports unavailable.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.ExtraPicksIndication.Model
{
    public class PaymentExtraPickModel
    {
        public const int MiniGameAfterPurchaseOptionId = 1;
        public const int PersonalOfferOptionId = 0;

        public readonly Dictionary<int, int> ExtraPicksRewards;
        public readonly bool IsExtraPicksAvaliable;

        /// <summary>
        /// One dictionary instance backs every use of Empty, so anything added to its rewards is
        /// seen by all of them.
        /// </summary>
        public static readonly PaymentExtraPickModel Empty = new PaymentExtraPickModel(new Dictionary<int, int>(), false);


        public PaymentExtraPickModel(Dictionary<int, int> extraPicksRewards, bool isExtraPicksAvaliable)
        {
            ExtraPicksRewards = extraPicksRewards;
            IsExtraPicksAvaliable = isExtraPicksAvaliable;
        }

        public long GetValue(int optionId)
        {
            // A missing option id leaves value at 0, so with rewards {1: 3} GetValue(1) returns 3
            // and GetValue(0) returns 0; the int is widened to long.
            ExtraPicksRewards.TryGetValue(optionId, out var value);
            return value;
        }
    }
}
