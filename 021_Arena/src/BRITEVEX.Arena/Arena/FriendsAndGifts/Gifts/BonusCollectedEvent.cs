/*
 * Event object carrying a bonus count and its bonus model; both fields are readonly and fixed by
 * the constructor, so handlers cannot change them.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Gifts.Model.ListItems;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class BonusCollectedEvent : IEvent
  {
    public readonly int BonusCount;
    public readonly BRITEVEX.Shared.Gifts.Model.ListItems.UserBonusItemModel BonusModel;

    public BonusCollectedEvent(int bonusCount, BRITEVEX.Shared.Gifts.Model.ListItems.UserBonusItemModel bonusModel)
    {
      BonusCount = bonusCount;
      BonusModel = bonusModel;
    }
  }
}
