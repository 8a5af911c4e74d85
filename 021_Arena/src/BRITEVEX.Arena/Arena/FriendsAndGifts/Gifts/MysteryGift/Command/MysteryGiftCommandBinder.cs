/*
 * Subscribes on "MysteryGiftEventsTopic" and binds two command names to their command classes, so
 * a message with either name is handled by the matching command.
 */
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.MysteryGift.API.CommandParam;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.MysteryGift.Command
{
  public class MysteryGiftCommandBinder : GenericCommandBinder
  {
    public MysteryGiftCommandBinder(EventBus.IEventBusSubscriber subscriber) : base(subscriber, "MysteryGiftEventsTopic")
    {
      Bind("PlayMysteryGiftBonus").To<PlayMysteryGiftBonusCommand>().Build();
      Bind("ShowMysteryGiftCollectLaterPopup").To<ShowMysteryGiftCollectLaterCommand>().Build();
    }
  }
}
