/*
 * Typed payloads for individual promotions, each class derived from PromotionDataBase, which maps
 * every listed GamePromotion to one of them. Most of the classes share MultiplierPromotionData,
 * whose public multiplier field feeds AdditionalPercents. Data lives in public fields. The few
 * methods here only read those fields to answer display or availability questions.
 */
using System;
using System.Linq;

namespace BRITEVEX.Promotions.Model
{
    public abstract class MultiplierPromotionData : PromotionDataBase
    {
        public double multiplier;

        /// <summary>
        /// Converts the multiplier into the extra percent above 1, rounded to the nearest integer.
        /// Math.Round defaults to banker's rounding at exact halves. Examples: 1.5 gives 50, 2
        /// gives 100 and 1 gives 0. A multiplier below 1, such as 0.8, gives -20.
        /// </summary>
        public int AdditionalPercents => (int)Math.Round((multiplier - 1) * 100);
    }

    public class MultiplyXpData : MultiplierPromotionData
    {
        public long[] machines;
    }

    public class LevelBlastData : MultiplierPromotionData
    {
        public int minLevelInRange;
        public int maxLevelInRange;
        public int level;
        public string label;
    }

    public class DoubleBoomData : MultiplierPromotionData
    {
        public int minLevelInRange;
        public int maxLevelInRange;
        public bool isEven;
        public string label;
    }

    public class PiggyMoreCoinsData : PromotionDataBase
    {
        public double coinsPercentage;
    }
    
    public class PiggySlotoClubBonusData : PromotionDataBase
    {
        public double clubPercentage;
        public string label;
    }
    
    public class WhiteWedgeBonanzaData : MultiplierPromotionData
    {
    }

    public class BlackWedgeMultiplierData : MultiplierPromotionData
    {
    }

    public class TurboSpecialBonusData : MultiplierPromotionData
    {
        /// <summary>
        /// These defaults of 1 and 3 hold for any instance whose fields are not assigned after
        /// creation.
        /// </summary>
        public double hoursForPayer = 1;
        public double hoursForNonPayer = 3;
    }

    public class LottoBonusPremiumData : MultiplierPromotionData
    {
        public string label;

        /// <summary>
        /// True only when the multiplier is strictly above 1. Exactly 1, or anything lower, hides
        /// the tooltip.
        /// </summary>
        public bool CanShowTooltip()
        {
            return multiplier > 1;
        }

        /// <summary>
        /// The banner needs the tooltip condition plus a label. A null or empty label hides the
        /// banner even when the multiplier is above 1.
        /// </summary>
        public bool CanShowBanner()
        {
            return CanShowTooltip() && !string.IsNullOrEmpty(label);
        }
    }

    public class StoreBonusPromoData : MultiplierPromotionData
    {
        public string label;
    }

    public class MysteryGiftMultiplier : MultiplierPromotionData
    {
        public string tooltipText;
        public string indicationSide1Text;
        public string indicationSide2Text;
        public bool showIndication;
    }

    public class MultiplySpecialBonusData : MultiplierPromotionData
    {
    }

    public class MegaBonusFriendsPromotionData : MultiplierPromotionData {}

    public class HeroWidgetData : PromotionDataBase
    {
        public string title;
        public HeroWidgetEntity[] list;
    }

    public class HeroWidgetEntity
    {
        public string image;
        public string text;
    }
    
    public class GameManiaPromotionData : PromotionDataBase
    {
        public GameManiaMachine[] machines;

        /// <summary>
        /// True when at least one listed machine has this id. An empty array gives false. Only
        /// machineId is compared, and promotionId plays no part.
        /// </summary>
        public bool IsAvailableForMachine(int id)
        {
            return machines.Any(m => m.machineId == id);
        }
    }

    public class GameManiaMachine
    {
        public int machineId;
        public string promotionId;
    }

    public class ChooseYourPromoMgap : PromotionDataBase { }
    public class ChooseYourPromoPiggy : PromotionDataBase { }
}
