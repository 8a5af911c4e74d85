/*
 * Success flag returned by the gift card extension flow; Failed and Success are shared instances
 * used to complete it.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Controller
{
    public class ExtendGiftCardsResult
    {
        public static readonly ExtendGiftCardsResult Failed = new ExtendGiftCardsResult {IsSuccess = false};
        public static readonly ExtendGiftCardsResult Success = new ExtendGiftCardsResult {IsSuccess = true};

        public bool IsSuccess;

        public ExtendGiftCardsResult()
        {
        }
    }
}
