/*
 * Payload DTOs for individual benefit kinds. Each subclasses the empty benefit data base and holds
 * only public fields, whose lowercase names match the JSON keys they are mapped from. None of
 * these types has behavior. Kinds with no fields, such as lucky spin, are identified by their type
 * alone.
 */
namespace PaymentPageTemplate.Api.Response.SkuData
{
    // coins

    public class PaymentPageTemplateBenefitCoinsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public long quantity;
        /// <summary>
        /// Coins and second currency share the same quantity-plus-discount shape and the same
        /// discount DTO.
        /// </summary>
        public PaymentPageTemplateDiscountDataDto discount;
    }

    /// <summary>
    /// Holds two separate percentages and a long wasQuantity, the same integer type as the quantity
    /// it sits beside.
    /// </summary>
    public class PaymentPageTemplateDiscountDataDto
    {
        public double percentage;
        public double promocodePercentage;
        public long wasQuantity;
    }
    
    // second currency

    public class PaymentPageTemplateBenefitSecondCurrencyDataDto : PaymentPageTemplateBenefitDataDto
    {
        public long quantity;
        public PaymentPageTemplateDiscountDataDto discount;
    }

    // lucky spin

    public class PaymentPageTemplateBenefitLuckySpinDataDto : PaymentPageTemplateBenefitDataDto
    {
    }

    // gift card

    public class PaymentPageTemplateBenefitGiftCardDataDto : PaymentPageTemplateBenefitDataDto
    {
        public int couponTypeId;
    }

    // slotoBucks

    public class PaymentPageTemplateBenefitSlotoBucksDataDto : PaymentPageTemplateBenefitDataDto
    {
        public double amount;
    }

    // slotoCards

    public class PaymentPageTemplateBenefitSlotoCardsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public string packageType;
        public int rareness;
        public int count;
        public int totalCount;
        /// <summary>
        /// Each entry repeats the four top-level card fields, so one benefit can describe several
        /// packages.
        /// </summary>
        public CardsInfoByPackage[] cardsInfoByPackages;
    }

    public class CardsInfoByPackage
    {
        public string packageType;
        public int rareness;
        public int count;
        public int totalCount;
    }
    
    // snakes dice roll

    public class PaymentPageTemplateBenefitSnakesDiceRollDataDto : PaymentPageTemplateBenefitDataDto
    {
        public int quantity;
    }
    
    // mission extra spins
    
    public class PaymentPageTemplateBenefitMissionExtraSpinsDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// extraSpins is a float, so fractional values from the JSON are kept rather than
        /// truncated.
        /// </summary>
        public float extraSpins;
        /// <summary>
        /// The scope pairs a task id with a milestone, both kept as strings.
        /// </summary>
        public PaymentPageTemplateBenefitMissionExtraSpinsScopeDto scope;
    }

    public class PaymentPageTemplateBenefitMissionExtraSpinsScopeDto
    {
        public string taskId;
        public string milestone;
    }
    
    // spins

    public class PaymentPageTemplateBenefitSpinsDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// Float like extraSpins, while the power-up payload below counts spins as an int.
        /// </summary>
        public float spins;
    }
    
    // power ups
    public class PaymentPageTemplateBenefitSlotMissionsPowerUpDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// The power-up payload nests its spin count one level down, under data, unlike the spins
        /// benefit, which holds it directly.
        /// </summary>
        public SlotMissionsPowerUpDto data;
    }
    
    public class SlotMissionsPowerUpDto
    {
        public int spins;
    }
}
