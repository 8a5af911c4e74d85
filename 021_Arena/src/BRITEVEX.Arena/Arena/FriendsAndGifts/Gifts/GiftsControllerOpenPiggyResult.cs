/*
 * Gifts controller result that carries a TransactionSourceType, fixed at construction.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class GiftsControllerOpenPiggyResult : GiftsControllerResultBase
  {
    public readonly TransactionSourceType SourceType;
    public GiftsControllerOpenPiggyResult(TransactionSourceType sourceType)
    {
      SourceType = sourceType;
    }
  }
}
