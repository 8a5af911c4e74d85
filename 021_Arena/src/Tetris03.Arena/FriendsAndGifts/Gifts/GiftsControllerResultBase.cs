/*
 * Defines the results a gifts controller can report: a shared abstract base, a result listing
 * collected coupons and bonuses, and GiftsControllerOpenPpResult and error results that carry no
 * data.
 */
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Model.ListItems;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public abstract class GiftsControllerResultBase
  {
  }

  public class GiftsControllerResult : GiftsControllerResultBase
  {
    public Coupon[] CollectedGifts;
    public bool LucyGiftCollected;
    public UserBonusItemModel[] CollectedUserBonuses;

    /// <summary>
    /// Both arrays are stored as given, not copied; LucyGiftCollected is not set here and stays
    /// false unless assigned afterwards.
    /// </summary>
    public GiftsControllerResult (Coupon[] collectedGiftTokens, UserBonusItemModel[] collectedUserBonuses)
    {
      CollectedGifts = collectedGiftTokens;
      CollectedUserBonuses = collectedUserBonuses;
    }
  }

  public class GiftsControllerOpenPpResult : GiftsControllerResultBase
  {
  }

  public class GiftsControllerErrorResult : GiftsControllerResultBase
  {
  }
}
