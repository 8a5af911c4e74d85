/*
 * Two mega bonus shapes: MegaBonusAdditionalInfo is a BonusInfoBase with win and configuration ids
 * plus a WinWedge, and MegaBonusInfo is a plain set of timing, mode and history-storage flags.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Bonuses.API.Models.MegaBonus
{
    public class MegaBonusAdditionalInfo : BonusInfoBase
    {
        public int winId;
        public int configurationId;
        public WinWedge win_wedge;
    }

    public class MegaBonusInfo
    {
        public int specialBonusCounter;
        public int timeToNextBonus;

        public bool turboMode;
        public bool recentPayer;
        public int interval;
        public double likeBonusAmount;

        public bool bonusHistoryStoring;
        public bool kafkaBonusHistoryStoring;
    }
}
