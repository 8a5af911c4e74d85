/*
 * Reads the lotto bonus promotion switch, title and text from dynamic configuration once, in the
 * constructor. The readonly fields keep those values for the life of the instance, so later config
 * changes are not seen through it.
 */
using DynamicConfig;

namespace BRITEVEX.Arena.Arena.LottoBonus.Settings
{
    public class LottoBonusSettings
    {
        public readonly bool IsPromotionOn;
        public readonly string PromotionTitle;
        public readonly string PromotionText;

        public LottoBonusSettings(IDynamicConfig dynamicConfig)
        {
            IsPromotionOn = dynamicConfig.Get<bool>("lotto_bonus:promotion_on");
            PromotionTitle = dynamicConfig.Get<string>("lotto_bonus:promotion_title");
            PromotionText = dynamicConfig.Get<string>("lotto_bonus:promotion_text");
        }
    }
}
