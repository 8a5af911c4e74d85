/*
 * Pairs a mini-game description with a Pachinko game id; unlike the payloads, not a BonusInfoBase.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MiniGame;

namespace BRITEVEX.Bonuses.API.Models.Pachinko
{
    public class PachinkoMiniGameInfo
    {
        public MiniGameDataInfo game;
        public PachinkoGameIdInfo pachinkoGameId;
    }
}
