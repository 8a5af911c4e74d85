/*
 * Turns server bonus data into a LottoBonusModel by converting a relative wait into an absolute
 * UTC ready time.
 */
using System;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.SpecialBonus;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Info;
using BRITEVEX.TimeBonuses.API.Service.LottoBonus.Info;

namespace BRITEVEX.Shared.Common.Model {

    public class LottoBonusModelBuilder : ILottoBonusModelBuilder {
        public LottoBonusModel Build(bool isFeatureLottoBonusEnabled, SpecialBonusInfo specialBonusInfo, LottoBonusInfoModel lottoBonusInfoModel) {
            // Here the wait is given in seconds, so 86400 puts the ready time one day from now.
            var timeToLottoBonus = DateTime.UtcNow.AddSeconds(specialBonusInfo.timeToLottoBonus);
            return new LottoBonusModel(isFeatureLottoBonusEnabled, specialBonusInfo.lottoActive, timeToLottoBonus, lottoBonusInfoModel.RequiredNumberOfDays);
        }

        public LottoBonusModel BuildWithTimeBonusesData(bool isFeatureLottoBonusEnabled, TimeBonusesInfoModel timeBonusesInfoModel) {
            // This source gives the wait in days. The bonus counts as active only when the current
            // bonus type is LottoBonus.
            var timeToLottoBonus = DateTime.UtcNow.AddDays(timeBonusesInfoModel.LottoBonus.TimeToNextBonus);
            return new LottoBonusModel(isFeatureLottoBonusEnabled, timeBonusesInfoModel.CurrentBonus.BonusTypeId == BonusTypeId.LottoBonus, timeToLottoBonus, timeBonusesInfoModel.LottoBonus.RequiredNumberOfDays);
        }
    }
}
