/*
 * Returns the gift card service's LimitReached task as is, without awaiting it, so faults surface
 * to whoever awaits the command.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    internal class CheckGiftCardLimitCommand : ICheckGiftCardLimitCommand
    {
        private readonly IGiftCardService _service;
        
        public CheckGiftCardLimitCommand(IGiftCardService service)
        {
            _service = service;
        }

        public Task<bool> Execute()
        {
            return _service.LimitReached();
        }
    }
}
