/*
 * Share payload for a mystery gift win that turns the win type into a gift name string and stores
 * the win amount and evidence token, reporting the MysteryGiftSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class MysteryGiftSharing : SharingBase
    {
        public readonly double WinAmount;
        public readonly string GiftName;
        public readonly string EvidenceToken;

        public MysteryGiftSharing(MysteryGift.MysteryGiftWinType winType, double winAmount, string evidenceToken)
        {
            // Joker and JokerMultiplier both map to "joker"; any win type not listed here leaves
            // GiftName null.
            switch (winType)
            {
                case MysteryGift.MysteryGiftWinType.Joker:
                case MysteryGift.MysteryGiftWinType.JokerMultiplier:
                    GiftName = "joker";
                    break;
                case MysteryGift.MysteryGiftWinType.Multiplier:
                    GiftName = "multiplier";
                    break;
                case MysteryGift.MysteryGiftWinType.Normal:
                    GiftName = "coins";
                    break;
            }
            WinAmount = winAmount;
            EvidenceToken = evidenceToken;
        }

        public override SharingEvent Event => SharingEvent.MysteryGiftSharing;
    }
}
