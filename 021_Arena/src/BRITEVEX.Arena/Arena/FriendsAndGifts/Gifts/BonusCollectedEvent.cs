using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Gifts.Model.ListItems;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class BonusCollectedEvent : IEvent
  {
    public readonly int BonusCount;
    public readonly UserBonusItemModel BonusModel;

    public BonusCollectedEvent(int bonusCount, UserBonusItemModel bonusModel)
    {
      BonusCount = bonusCount;
      BonusModel = bonusModel;
    }
  }
}
