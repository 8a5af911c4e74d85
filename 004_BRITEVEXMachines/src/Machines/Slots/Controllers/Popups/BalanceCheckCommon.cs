/*
 * Three string constants, each equal to its own name, for the not-enough-coins popup and for piggy
 * bank cooldown and offer-close tracking.
 */
namespace BRITEVEX.Machines.Controllers.Popups
{
    public static class BalanceCheckCommon
    {
        public const string ShowNotEnoughCoinsPopupKey = "ShowNotEnoughCoinsPopup"; 
        public const string PiggyBankLastCoolDownTimeStamp = "PiggyBankLastCoolDownTimeStamp";
        public const string PiggyOfferClosedCounter = "PiggyOfferClosedCounter";
    }
}
