using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo
{
    public class CurrentBonusInfoDto
    {
        public BonusTypeId bonusTypeId;
        public bool extra;
        public bool ready;
    }
}
