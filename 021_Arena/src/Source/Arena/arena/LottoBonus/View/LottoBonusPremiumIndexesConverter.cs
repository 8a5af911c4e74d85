using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    // Turns the index of a ball in the server's multiplier list (ascending multipliers, as the lotto screens order
    // their ball colors) into the position of its ball on the premium screen. The screen colors its positions in
    // pairs (ColorsByPositionMap: 2/3 Green, 6/7 Purple, 4/5 BlueViolet, 1/8 PaleGreen, 0/9 White, the rest Lava);
    // taken in the color order of the multipliers (Green < Purple < BlueViolet < PaleGreen < White, as
    // LottoBonusScreenBase.GetColorStateByMultiplierOrder ranks them), then the two Lava positions for the highest.
    // Indexes past the layout stand where they are.
    public class LottoBonusPremiumIndexesConverter
    {
        private static readonly IReadOnlyList<int> PositionsByMultiplierOrder = new[] { 2, 3, 6, 7, 4, 5, 1, 8, 0, 9, 10, 11 };

        public int Convert(int index)
        {
            return index >= 0 && index < PositionsByMultiplierOrder.Count ? PositionsByMultiplierOrder[index] : index;
        }
    }
}
