/*
 * Share payload for a mega bonus carrying the bonus amount and an evidence token, both set once at
 * construction, under the MegabonusSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class MegaBonusSharing : SharingBase
    {
        public readonly double BonusAmount;
        public readonly string EvidenceToken;

        public MegaBonusSharing(double bonusAmount, string evidenceToken)
        {
            BonusAmount = bonusAmount;
            EvidenceToken = evidenceToken;
        }

        public override SharingEvent Event => SharingEvent.MegabonusSharing;
    }
}
