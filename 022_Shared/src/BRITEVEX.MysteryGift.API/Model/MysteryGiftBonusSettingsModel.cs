/*
 * Holds one read-only maximum win amount, set at construction. It has no other state.
 */
namespace BRITEVEX.MysteryGift.API.Model
{
    public class MysteryGiftBonusSettingsModel
    {
        public readonly double MaxWinAmount;

        public MysteryGiftBonusSettingsModel(double maxWinAmount)
        {
            MaxWinAmount = maxWinAmount;
        }
    }
}
