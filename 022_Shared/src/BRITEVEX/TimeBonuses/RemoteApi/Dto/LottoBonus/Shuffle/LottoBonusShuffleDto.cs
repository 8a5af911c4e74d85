using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Shuffle
{
    // winBallIds and trsSkuUnits chosen: no file of the sources gives the server's names
    public class LottoBonusShuffleDto
    {
        public string bonusId;
        public int[] winBallIds;
        public TimeBonusesSkuUnitsDto[] specialBonusSkuUnits;
        public TimeBonusesSkuUnitsDto[] trsSkuUnits;
    }
}
