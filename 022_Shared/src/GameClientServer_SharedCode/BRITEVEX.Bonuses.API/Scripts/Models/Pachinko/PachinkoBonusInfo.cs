/*
 * Data holders for Pachinko bonus payloads, each a BonusInfoBase; PachinkoBonusInfo pairs an
 * amount with a nested PachinkoGameIdInfo object rather than a bare id string.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Bonuses.API.Models.Pachinko
{
    public class PachinkoBonusInfo: BonusInfoBase
    {
        public double amount;
        public PachinkoGameIdInfo pachinkoGameId;
    }

    public class PachinkoCardBonusInfo: BonusInfoBase
    {
        public string pachinkoGameId;
    }
    
    public class PachinkoGameIdInfo: BonusInfoBase
    {
        public string pachinkoGameId;
    }
    
    public class PachinkoMfeBonusInfo : BonusInfoBase
    {
        public string gameType;
    }
}
