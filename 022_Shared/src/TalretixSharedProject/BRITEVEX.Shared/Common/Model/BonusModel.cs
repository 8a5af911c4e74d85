/*
 * Tracks when the special bonus and the lotto bonus become ready, from a countdown in seconds or a
 * SpecialBonusInfo. It classifies the bonus as Mega, Lotto or Special from the counter and the
 * lotto flags. ReadyTime uses local time and is compared with DateTime.Now in IsReady. The lotto
 * times use UTC and are compared with DateTime.UtcNow in LottoConsecutiveDay.
 */
using System;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Bonus;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class BonusModel
    {
        public BonusType BonusType;
        public DateTime ReadyTime;
        public DateTime LottoReadyTime;
        public DateTime LottoExpireTime;

        /// <summary>
        /// ReadyTime starts at now, so a default-constructed model reports IsReady straight away.
        /// </summary>
        public BonusModel()
        {
            ReadyTime = DateTime.Now;
            Counter = 0;
            BonusType = BonusType.SpecialBonus;
        }

        public BonusModel(SpecialBonusInfo socialBonusInfo, bool lottBonuseEnabled) : this()
        {
            Update(socialBonusInfo, lottBonuseEnabled);
        }

        /// <summary>
        /// This overload does not chain to the default constructor, but Update sets ReadyTime,
        /// Counter and BonusType itself.
        /// </summary>
        public BonusModel(int timeTillNextBonus, int counter)
        {
            Update(timeTillNextBonus, counter);
        }
        
        /// <summary>
        /// Returns 4 while the current bonus is the lotto bonus. Otherwise it counts back from the
        /// whole days left until LottoReadyTime. With 1 day 5 hours left, Days is 1 and the result
        /// is 2. With 10 hours left it is 3. Once the time has passed it is 0.
        /// </summary>
        public int LottoConsecutiveDay {
            get
            {
                if (BonusType == BonusType.LottoBonus)
                {
                    return 4;
                }
                else
                {
                    if (LottoReadyTime > DateTime.UtcNow)
                    {
                        return  3 - (LottoReadyTime - DateTime.UtcNow).Days;
                    }
                    
                    return 0;
                }
            }
        }

        public int Counter {
            get; set;
        }

        public bool LottoBonusEnabled { get; set; }

        public bool RecentPayer { get; private set; }

        public void Update(int timeTillNextBonus, int counter)
        {
            ReadyTime = DateTime.Now.AddSeconds(timeTillNextBonus);
            Counter = counter;
            // A counter of exactly 4 marks the mega bonus. Any other value, including values above
            // 4, gives the special bonus.
            BonusType = Counter == 4 ? BonusType.MegaBonus : BonusType.SpecialBonus;
        }

        public void Update(SpecialBonusInfo bonusInfo, bool lottBonuseEnabled)
        {
            Counter = bonusInfo.specialBonusCounter;
            LottoBonusEnabled = lottBonuseEnabled;
            RecentPayer = bonusInfo.recentPayer;

            // When lotto is disabled, both lotto times are set to now. LottoReadyTime is then
            // never in the future, so LottoConsecutiveDay returns 0 unless the type is LottoBonus.
            if (lottBonuseEnabled)
            {
                LottoReadyTime = DateTime.UtcNow.AddSeconds(bonusInfo.timeToLottoBonus);
                LottoExpireTime = DateTime.UtcNow.AddSeconds(bonusInfo.timeToDisableLottoBonus);
            }
            else
            {
                    LottoReadyTime = DateTime.UtcNow;
                    LottoExpireTime = DateTime.UtcNow;
            }

            ReadyTime = DateTime.Now.AddSeconds(bonusInfo.timeToNextBonus);
            // Priority is Mega first, then Lotto, then Special. A counter of 4 wins even if the
            // lotto is enabled and active.
            if (Counter == 4)
                BonusType = BonusType.MegaBonus;
            else if(lottBonuseEnabled && bonusInfo.lottoActive)
                BonusType = BonusType.LottoBonus;
            else
                BonusType = BonusType.SpecialBonus;
        }

        public bool IsReady
        {
            get { return ReadyTime <= DateTime.Now; }
        }
    }
}
