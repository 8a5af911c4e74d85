/*
 * Exposes the gift card limit check as an event-bus command. It awaits the internal command and
 * stores the boolean in Result.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    internal class CheckGiftCardLimitEventBusCommand : EventBusCommand<object>
    {
        private readonly ICheckGiftCardLimitCommand _internalCommand;

        public CheckGiftCardLimitEventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
            ICheckGiftCardLimitCommand command) : base(responseWithTopic, busService)
        {
            _internalCommand = command;
        }

        /// <summary>
        /// The parameter is ignored; any value, including null, runs the same check.
        /// </summary>
        protected override async Task ProcessCommand(object param)
        {
            bool result = await _internalCommand.Execute();
            Result = result;
        }
    }
}
