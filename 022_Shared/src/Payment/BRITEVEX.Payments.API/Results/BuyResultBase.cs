/*
 * Shared fields for every buy result; a fresh result's CardTypeId already equals NoGiftCardTypeId,
 * since both are 0, and IsSuccess starts false.
 */
namespace BRITEVEX.Payments.API.Model.Result
{
    public abstract class BuyResultBase
    {
        public const int NoGiftCardTypeId = 0;

        public bool IsSuccess;
        public int AdditionalGiftCards;
        public double Cost;
        public string TransactionId;
        public long SrPoints;
        public double ClubPoints;
        public long ExtraPicks;
        public int CardTypeId;
        public long HintsOffer;
        public long DoorsExtraTickets;
        public double SlotoBucks;
    }
}
