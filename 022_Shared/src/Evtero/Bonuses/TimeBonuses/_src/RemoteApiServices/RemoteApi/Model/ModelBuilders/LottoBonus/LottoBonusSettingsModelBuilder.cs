using Evtero.Ext;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Settings;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.LottoBonus
{
    public class LottoBonusSettingsModelBuilder : ISettingsModelBuilder
    {
        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.LottoBonus || bonusTypeId == BonusTypeId.LottoBonusPremium;
        }

        public TimeBonusSettingsModelBase Build(object dto)
        {
            if (!(dto is LottoBonusSettingsDto lottoBonusSettingsDto) || lottoBonusSettingsDto.balls.IsNullOrEmpty())
            {
                return LottoBonusSettingsModel.Empty;
            }

            return new LottoBonusSettingsModel(lottoBonusSettingsDto.balls, lottoBonusSettingsDto.trsMultiplier);
        }
    }
}
