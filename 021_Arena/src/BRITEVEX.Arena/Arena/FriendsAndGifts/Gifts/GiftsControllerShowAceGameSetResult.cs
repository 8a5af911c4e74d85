/*
 * A result subtype built by copying the collected gifts and user bonuses of an existing result.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class GiftsControllerShowAceGameSetResult : GiftsControllerResult
  {
    public GiftsControllerShowAceGameSetResult(GiftsControllerResult result) : base(result.CollectedGifts, result.CollectedUserBonuses)
    {
    }
  }
}
