using BRITEVEX.GameSharing.API.Model;

namespace BRITEVEX.Gifts.API.Sharing.Features
{
    /// <summary>
    /// A bonus game's win shared with the server's evidence of it: the bonus game sharing, with the share token
    /// the spin's answer gave for the bonus game event.
    /// </summary>
    public class BonusGameSharing : BRITEVEX.Shared.Gifts.Model.Sharings.BonusGameSharing
    {
        private readonly ShareTokenProvider _shareTokenProvider;

        public BonusGameSharing(string gameName, double coins, int gameId, ShareTokenProvider shareTokenProvider)
            : base(gameName, coins, gameId)
        {
            _shareTokenProvider = shareTokenProvider;
        }

        /// <summary>The server's token proving the bonus game's win (empty when the answer gave none).</summary>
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
