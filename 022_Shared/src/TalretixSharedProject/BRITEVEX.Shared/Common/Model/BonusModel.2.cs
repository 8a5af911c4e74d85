using System;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.Shared.API.Bonus;
using NewerSpecialBonusInfo = BRITEVEX.Bonuses.API.Models.SpecialBonus.SpecialBonusInfo;

namespace BRITEVEX.Shared.Common.Model
{
    // The rest of BonusModel as the newer bonus services build it (the arena's bonus model extenders): from the special
    // bonus service's answer or from the time bonuses service's info and settings, with the lotto bonus model, the star
    // dice's expiry and the server's bonus type id.
    public partial class BonusModel
    {
        // The model handed on when the services answered nothing usable.
        public static readonly BonusModel Empty = new BonusModel();

        private BonusTypeId? _bonusTypeId;

        public BonusModel(NewerSpecialBonusInfo specialBonusInfo, LottoBonusModel lottoBonusModel, DateTime starDiceExpireTime)
            : this()
        {
            Counter = specialBonusInfo.specialBonusCounter;
            RecentPayer = specialBonusInfo.recentPayer;
            ReadyTime = DateTime.Now.AddSeconds(specialBonusInfo.timeToNextBonus);
            StarDiceExpireTime = starDiceExpireTime;
            SetLottoBonus(lottoBonusModel);

            if (Counter == 4)
                BonusType = BonusType.MegaBonus;
            else if (LottoBonusEnabled && lottoBonusModel.IsLottoBonusActive)
                BonusType = BonusType.LottoBonus;
            else
                BonusType = BonusType.SpecialBonus;

            if (specialBonusInfo.diceActive)
                _bonusTypeId = BonusTypeId.StarDice;
        }

        public BonusModel(TimeBonusesInfoModel timeBonusesInfo, TimeBonusSettingsModelBase settings, LottoBonusModel lottoBonusModel,
            double starDiceExpirationTimeInSec, BonusTypeId bonusTypeId, bool isRestoreBonus)
            : this()
        {
            var specialBonus = timeBonusesInfo.SpecialBonus;
            Counter = specialBonus.CollectedCount;
            ReadyTime = specialBonus.NextBonusTime.Kind == DateTimeKind.Utc
                ? specialBonus.NextBonusTime.ToLocalTime()
                : specialBonus.NextBonusTime;
            var specialBonusSettings = settings as SpecialBonusSettingsModel;
            RecentPayer = specialBonusSettings != null && specialBonusSettings.IsRecentPayer;
            StarDiceExpireTime = DateTime.UtcNow.AddSeconds(starDiceExpirationTimeInSec);
            SetLottoBonus(lottoBonusModel);
            IsRestoreBonus = isRestoreBonus;

            _bonusTypeId = bonusTypeId;
            switch (bonusTypeId)
            {
                case BonusTypeId.MegaBonus:
                    BonusType = BonusType.MegaBonus;
                    break;
                case BonusTypeId.LottoBonus:
                case BonusTypeId.LottoBonusPremium:
                    BonusType = BonusType.LottoBonus;
                    break;
                case BonusTypeId.GoldenSpin:
                case BonusTypeId.GoldenBonus:
                    BonusType = BonusType.GoldenBonus;
                    break;
                default:
                    BonusType = BonusType.SpecialBonus;
                    break;
            }
        }

        // The special bonuses collected in the current row (the server's specialBonusCounter), as the bottom panel's
        // HR power controller names it.
        public int SpecialBonusCounter
        {
            get { return Counter; }
        }

        // The server's id of the bonus that comes next: the one it named, else the one the bonus type stands for.
        public BonusTypeId BonusTypeId
        {
            get
            {
                if (_bonusTypeId.HasValue)
                    return _bonusTypeId.Value;

                switch (BonusType)
                {
                    case BonusType.MegaBonus:
                    case BonusType.RespinMegaBonus:
                        return BonusTypeId.MegaBonus;
                    case BonusType.LottoBonus:
                        return BonusTypeId.LottoBonus;
                    case BonusType.GoldenBonus:
                        return BonusTypeId.GoldenBonus;
                    default:
                        return BonusTypeId.SpecialBonus;
                }
            }
        }

        public bool IsMegaBonus
        {
            get { return BonusType == BonusType.MegaBonus; }
        }

        // Whether the next bonus restores what the player missed (the restore bonuses the user bonus service holds).
        public bool IsRestoreBonus { get; private set; }

        public DateTime StarDiceExpireTime { get; private set; }

        // The star dice booster's expiry as the boosters service gives it once the boosters changed (BonusBoostersController).
        public void UpdateStarDiceExpireTime(DateTime starDiceExpireTime)
        {
            StarDiceExpireTime = starDiceExpireTime;
        }

        public LottoBonusModel LottoBonusModel { get; private set; }

        private void SetLottoBonus(LottoBonusModel lottoBonusModel)
        {
            LottoBonusModel = lottoBonusModel ?? LottoBonusModel.Empty;
            LottoBonusEnabled = LottoBonusModel.IsFeatureLottoBonusEnabled;
            LottoReadyTime = LottoBonusEnabled ? LottoBonusModel.LottoReadyTime : DateTime.UtcNow;
            LottoExpireTime = LottoReadyTime;
        }
    }
}
