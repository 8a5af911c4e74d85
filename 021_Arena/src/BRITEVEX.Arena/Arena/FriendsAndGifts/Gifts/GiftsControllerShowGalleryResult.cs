/*
 * Copies the collected gifts and user bonuses of an existing result into a distinct result type.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class GiftsControllerShowGalleryResult : GiftsControllerResult
  {
    public GiftsControllerShowGalleryResult(GiftsControllerResult result) : base(result.CollectedGifts, result.CollectedUserBonuses)
    {
    }
  }
}
