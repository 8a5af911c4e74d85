/*
 * Holds one bonus play result: a bonus id, a win type and the option list. It computes the win for
 * a chosen box from those options.
 */
using System.Linq;

namespace BRITEVEX.MysteryGift.API.Model
{
    public class PlayMysteryBonusResponseModel
    {
        public readonly string BonusId;
        public readonly MysteryGiftBonusOptionModel[] Options;
        public readonly string WinType;

        public PlayMysteryBonusResponseModel(string bonusId, MysteryGiftBonusOptionModel[] options, string winType)
        {
            BonusId = bonusId;
            Options = options;
            WinType = winType;
        }

        /// <summary>
        /// Returns the first option whose Index equals optionId, or null when none matches;
        /// optionId is not a position in the array.
        /// </summary>
        public MysteryGiftBonusOptionModel this[int optionId] => Options.FirstOrDefault(o => o.Index == optionId);

        public double GetWinBySelectedBox(int selectedBox)
        {
            var w = this[selectedBox];
            if (w == null)
            {
                // A box with no matching option yields zero rather than throwing.
                return 0;
            }

            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (w.IsJoker)
            {
                // A joker pays the sum of BaseAmount times Multiplier over every option; e.g.
                // options 10×2 and 5×1.5 give 27.5.
                return Options.Sum(o => o.BaseAmount * o.Multiplier);
            }

            return w.BaseAmount * w.Multiplier;
        }
    }
}
