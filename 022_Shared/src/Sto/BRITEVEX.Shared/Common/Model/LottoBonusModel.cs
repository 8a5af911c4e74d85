/*
 * Tracks progress toward a lotto bonus that needs RequiredNumberOfDays days. Days passed and days
 * left are derived from the ready time against the current UTC clock.
 */
using System;

namespace BRITEVEX.Shared.Common.Model {
    public class LottoBonusModel {
        /// <summary>
        /// A ready time of MinValue means the bonus is always ready, so days passed is 0.
        /// </summary>
        public static readonly LottoBonusModel Empty = new LottoBonusModel(isFeatureLottoBonusEnabled: false, isLottoBonusActive: false, timeToLottoBonus: DateTime.MinValue, requiredNumberOfDays: 0);
        public bool IsFeatureLottoBonusEnabled { get; set; }
        public int RequiredNumberOfDays;
        public DateTime LottoReadyTime;
        public bool IsLottoBonusActive;

        /// <summary>
        /// Example: 7 required days with the ready time 3.5 days away gives TimeSpan.Days of 3, so
        /// 7 - 3 - 1 = 3 days passed and 4 left. An enabled, active bonus counts as fully passed,
        /// while a ready but inactive one counts as 0.
        /// </summary>
        public int LottoBonusDaysPassed {
            get {
                if (IsFeatureLottoBonusEnabled && IsLottoBonusActive) {
                    return RequiredNumberOfDays;
                }
                if (!IsLottoBonusReady) {
                    return RequiredNumberOfDays - (LottoReadyTime - DateTime.UtcNow).Days - 1;
                }
                return 0;
            }
        }

        public int LottoBonusDaysLeft {
            get { return RequiredNumberOfDays - LottoBonusDaysPassed; }
        }

        public bool IsLottoBonusReady {
            get { return DateTime.UtcNow >= LottoReadyTime; }
        }

        public bool IsLottoBonusProgressActive {
            get { return LottoBonusDaysPassed >= 1 && LottoBonusDaysPassed < RequiredNumberOfDays; }
        }

        public LottoBonusModel(bool isFeatureLottoBonusEnabled, bool isLottoBonusActive, DateTime timeToLottoBonus, int requiredNumberOfDays) {
            IsFeatureLottoBonusEnabled = isFeatureLottoBonusEnabled;
            IsLottoBonusActive = isLottoBonusActive;
            RequiredNumberOfDays = requiredNumberOfDays;
            LottoReadyTime = timeToLottoBonus;
        }
    }
}
