/*
 * Describes one selectable bonus option: a base amount, an index, a joker flag and a multiplier,
 * all read-only after construction.
 */
namespace BRITEVEX.MysteryGift.API.Model
{
    public class MysteryGiftBonusOptionModel
    {
        public readonly double BaseAmount;
        /// <summary>
        /// Matched against the selected box number by PlayMysteryBonusResponseModel's indexer.
        /// </summary>
        public readonly int Index;
        public readonly bool IsJoker;
        public readonly float Multiplier;

        public MysteryGiftBonusOptionModel(double baseAmount, int index, bool joker, float multiplier)
        {
            BaseAmount = baseAmount;
            Index = index;

            IsJoker = joker;
            Multiplier = multiplier;
        }
    }
}
