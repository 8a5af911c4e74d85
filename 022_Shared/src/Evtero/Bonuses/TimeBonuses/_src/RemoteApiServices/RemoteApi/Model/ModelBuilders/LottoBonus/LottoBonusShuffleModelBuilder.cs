using System.Linq;
using Evtero.Ext;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Shuffle;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Shuffle;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.LottoBonus
{
    public class LottoBonusShuffleModelBuilder : IProcessActionModelBuilder
    {
        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.LottoBonus || bonusTypeId == BonusTypeId.LottoBonusPremium;
        }

        public TimeBonusesProcessActionModelBase Build(object dto)
        {
            if (!(dto is LottoBonusShuffleDto lottoBonusShuffleDto) || string.IsNullOrEmpty(lottoBonusShuffleDto.bonusId)
                || lottoBonusShuffleDto.winBallIds.IsNullOrEmpty())
            {
                return LottoBonusShuffleModel.Empty;
            }

            var specialBonusSku = lottoBonusShuffleDto.specialBonusSkuUnits?.FirstOrDefault();
            if (specialBonusSku == null)
            {
                return LottoBonusShuffleModel.Empty;
            }

            var trsSku = lottoBonusShuffleDto.trsSkuUnits?.FirstOrDefault();

            return new LottoBonusShuffleModel(lottoBonusShuffleDto.bonusId, lottoBonusShuffleDto.winBallIds,
                specialBonusSku.skuData.amount, trsSku?.skuData.amount ?? 0);
        }
    }
}
