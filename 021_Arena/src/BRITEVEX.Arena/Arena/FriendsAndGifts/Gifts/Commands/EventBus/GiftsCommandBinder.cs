/*
 * Binds the command name "OpenGifts", on the given event bus topic (by default "Commands"), to
 * OpenGiftsEventBusCommand.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Commands.EventBus
{
    public class GiftsCommandBinder : GenericCommandBinder
    {
        public GiftsCommandBinder(IEventBusSubscriber subscriber, string topic = "Commands")
          : base(subscriber, topic)
        {
            this.Bind("OpenGifts").To<OpenGiftsEventBusCommand>().Build();
        }
    }
}
