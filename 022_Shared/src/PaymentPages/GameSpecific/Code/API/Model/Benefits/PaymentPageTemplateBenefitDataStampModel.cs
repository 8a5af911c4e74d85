/*
 * Holds a stamp benefit's quantity, bonus multiplier and stamp type. The constructor converts the
 * type string into a StampType through StampTypeParser, so parsing happens once, at construction.
 * Empty skips the parser and keeps the default value of StampType.
 */
using System;
using BRITEVEX.StampCards.Api;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataStampModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataStampModel Empty = new PaymentPageTemplateBenefitDataStampModel();

        public readonly int Amount;
        public readonly StampType Type;
        public readonly double BonusMultiplier;

        private PaymentPageTemplateBenefitDataStampModel()
        {
        }

        public PaymentPageTemplateBenefitDataStampModel(int quantity, double bonusMultiplier, string stampType)
        {
            Type = StampTypeParser.Parse(stampType);
            BonusMultiplier = bonusMultiplier;
            Amount = quantity;
        }
    }
}
