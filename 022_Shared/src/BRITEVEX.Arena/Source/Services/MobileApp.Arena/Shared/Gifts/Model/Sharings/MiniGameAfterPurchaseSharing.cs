/*
 * Share payload for a mini game after purchase, holding a multiplier, an amount and an evidence
 * token, all set once in the constructor, and reporting the MiniGameAfterPurchaseSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class MiniGameAfterPurchaseSharing : SharingBase
    {
        public readonly double Multiplier;
        public readonly double Amount;
        public readonly string EvidenceToken;

        public MiniGameAfterPurchaseSharing(double multiplier, double amount, string evidenceToken)
        {
            Multiplier = multiplier;
            Amount = amount;
            EvidenceToken = evidenceToken;
        }

        public override SharingEvent Event => SharingEvent.MiniGameAfterPurchaseSharing;
    }
}
