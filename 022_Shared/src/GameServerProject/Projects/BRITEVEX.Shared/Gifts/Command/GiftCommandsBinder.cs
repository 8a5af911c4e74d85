/*
 * Subscribes to the SM.SlotoCardsV2 event-bus topic and maps its ShowFriendsToSendCard command to
 * ShowCardsSendGiftEventBusCommand.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.Gifts.Command.ShowCardsSend;

namespace BRITEVEX.Shared.Gifts.Command
{
    class GiftCommandsBinder : GenericCommandBinder
    {
        public GiftCommandsBinder(IEventBusSubscriber subscriber) : base(subscriber, "SM.SlotoCardsV2")
        {
            Bind("ShowFriendsToSendCard").To<ShowCardsSendGiftEventBusCommand>().Build();
        }
    }
}
