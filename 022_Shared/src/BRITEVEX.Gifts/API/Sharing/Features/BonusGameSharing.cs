/*
 * Adds an evidence token to the shared bonus-game sharing. EvidenceToken asks the
 * ShareTokenProvider for the BonusGame event on every read rather than storing the result, and it
 * is an empty string when no provider was given.
 */
using BRITEVEX.GameSharing.API.Model;

namespace BRITEVEX.Gifts.API.Sharing.Features
{
    public class BonusGameSharing : BRITEVEX.Shared.Gifts.Model.Sharings.BonusGameSharing
    {
        private readonly ShareTokenProvider _shareTokenProvider;

        public BonusGameSharing(string gameName, double coins, int gameId, ShareTokenProvider shareTokenProvider)
            : base(gameName, coins, gameId)
        {
            _shareTokenProvider = shareTokenProvider;
        }

        public string EvidenceToken
        {
            get
            {
                return _shareTokenProvider != null
                    ? _shareTokenProvider.GetShareTokenForEvent(BRITEVEX.Sharing.API.Model.SharingEvent.BonusGame)
                    : string.Empty;
            }
        }
    }
}
