/*
 * Event-bus adapter: it unwraps the incoming gift-friends context, runs IShowCardsSendGiftCommand
 * on it and stores the boolean outcome as the command Result.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Shared.Gifts.Command.ShowCardsSend
{
    class ShowCardsSendGiftEventBusCommand : EventBusCommand<IShowGiftFriendsContext>
    {
        private readonly IShowCardsSendGiftCommand _showSendGiftCommand;

        public ShowCardsSendGiftEventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, IShowCardsSendGiftCommand showSendGiftCommand) : base(responseWithTopic, busService)
        {
            _showSendGiftCommand = showSendGiftCommand;
        }

        protected override async Task ProcessCommand(IShowGiftFriendsContext context)
        {
            var sent = await _showSendGiftCommand.Execute(context);
            // Result tells the bus caller whether any gift was sent.
            Result = sent;
        }
    }
}
