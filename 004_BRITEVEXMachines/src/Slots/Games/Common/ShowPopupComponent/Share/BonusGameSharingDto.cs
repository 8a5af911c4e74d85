/*
 * Carries a bonus game win value and an evidence token; SharingComponent turns these into a
 * BonusGameSharing record.
 */
using BRITEVEX.GameSharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Share
{
    public class BonusGameSharingDto :IShareDto
    {
        public readonly double WinValue;
        public readonly ShareTokenProvider EvidenceToken;

        public BonusGameSharingDto(double winValue, ShareTokenProvider evidenceToken)
        {
            WinValue = winValue;
            EvidenceToken = evidenceToken;
        }
    }
}
