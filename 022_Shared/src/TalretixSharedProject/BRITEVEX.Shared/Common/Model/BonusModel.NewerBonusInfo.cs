/*
 * Builds a BonusModel from either of two bonus payloads and works out its BonusType and
 * BonusTypeId. Both constructors chain to the parameterless one and copy the counter, ready time
 * and recent-payer flag. They then call SetLottoBonus before choosing BonusType, because that
 * choice reads LottoBonusEnabled, which SetLottoBonus sets. An explicit type id is kept in
 * _bonusTypeId; the BonusTypeId property returns it when it is set and otherwise maps BonusType
 * back to an id.
 */
using System;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.Shared.API.Bonus;
using NewerSpecialBonusInfo = BRITEVEX.Bonuses.API.Models.SpecialBonus.SpecialBonusInfo;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class BonusModel
    {
        /// <summary>
        /// Shared instance built through the parameterless constructor, so neither payload
        /// constructor's logic runs for it.
        /// </summary>
        public static readonly BonusModel Empty = new BonusModel();

        /// <summary>
        /// Null unless a constructor stored an explicit id; while it is null, BonusTypeId derives
        /// the id from BonusType.
        /// </summary>
        private BonusTypeId? _bonusTypeId;

        public BonusModel(NewerSpecialBonusInfo specialBonusInfo, LottoBonusModel lottoBonusModel, DateTime starDiceExpireTime)
            : this()
        {
            Counter = specialBonusInfo.specialBonusCounter;
            RecentPayer = specialBonusInfo.recentPayer;
            // timeToNextBonus counts seconds from local now, so 90 gives DateTime.Now plus 90
            // seconds.
            ReadyTime = DateTime.Now.AddSeconds(specialBonusInfo.timeToNextBonus);
            StarDiceExpireTime = starDiceExpireTime;
            // Must run before the BonusType choice below, which reads LottoBonusEnabled.
            SetLottoBonus(lottoBonusModel);

            // A counter of exactly 4 takes priority over lotto. Lotto applies only when the
            // feature is enabled and the passed model reports it active; otherwise the plain
            // special bonus is used.
            if (Counter == 4)
                BonusType = BonusType.MegaBonus;
            else if (LottoBonusEnabled && lottoBonusModel.IsLottoBonusActive)
                BonusType = BonusType.LottoBonus;
            else
                BonusType = BonusType.SpecialBonus;

            // Only the dice flag stores an explicit id here; otherwise BonusTypeId is derived from
            // BonusType.
            if (specialBonusInfo.diceActive)
                _bonusTypeId = BonusTypeId.StarDice;
        }

        public BonusModel(TimeBonusesInfoModel timeBonusesInfo, TimeBonusSettingsModelBase settings, LottoBonusModel lottoBonusModel,
            double starDiceExpirationTimeInSec, BonusTypeId bonusTypeId, bool isRestoreBonus)
            : this()
        {
            var specialBonus = timeBonusesInfo.SpecialBonus;
            Counter = specialBonus.CollectedCount;
            // A UTC NextBonusTime is converted to local time, and Local or Unspecified kinds are
            // kept as given.
            ReadyTime = specialBonus.NextBonusTime.Kind == DateTimeKind.Utc
                ? specialBonus.NextBonusTime.ToLocalTime()
                : specialBonus.NextBonusTime;
            var specialBonusSettings = settings as SpecialBonusSettingsModel;
            // Only a SpecialBonusSettingsModel carries the flag; any other settings type, or null,
            // gives false.
            RecentPayer = specialBonusSettings != null && specialBonusSettings.IsRecentPayer;
            StarDiceExpireTime = DateTime.UtcNow.AddSeconds(starDiceExpirationTimeInSec);
            SetLottoBonus(lottoBonusModel);
            IsRestoreBonus = isRestoreBonus;

            // Stored so that BonusTypeId returns the exact id, such as LottoBonusPremium, which
            // BonusType alone cannot tell apart from LottoBonus.
            _bonusTypeId = bonusTypeId;
            // Collapses ids onto the coarser BonusType: both lotto ids become LottoBonus,
            // GoldenSpin and GoldenBonus become GoldenBonus, and any unlisted id becomes
            // SpecialBonus.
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

        public int SpecialBonusCounter
        {
            get { return Counter; }
        }

        public BonusTypeId BonusTypeId
        {
            get
            {
                if (_bonusTypeId.HasValue)
                    return _bonusTypeId.Value;

                // RespinMegaBonus reports MegaBonus, and any BonusType not listed reports
                // SpecialBonus.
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
            // False for RespinMegaBonus, even though BonusTypeId maps it to MegaBonus.
            get { return BonusType == BonusType.MegaBonus; }
        }

        public bool IsRestoreBonus { get; private set; }

        public DateTime StarDiceExpireTime { get; private set; }

        public void UpdateStarDiceExpireTime(DateTime starDiceExpireTime)
        {
            StarDiceExpireTime = starDiceExpireTime;
        }

        public LottoBonusModel LottoBonusModel { get; private set; }

        private void SetLottoBonus(LottoBonusModel lottoBonusModel)
        {
            // A null model is replaced by LottoBonusModel.Empty, so later reads of the property
            // need no null check.
            LottoBonusModel = lottoBonusModel ?? LottoBonusModel.Empty;
            LottoBonusEnabled = LottoBonusModel.IsFeatureLottoBonusEnabled;
            // When the feature is off, the ready time falls back to the current UTC time; in both
            // cases the expire time is set equal to the ready time.
            LottoReadyTime = LottoBonusEnabled ? LottoBonusModel.LottoReadyTime : DateTime.UtcNow;
            LottoExpireTime = LottoReadyTime;
        }
    }
}
