/*
 * Handles a raffle-win message by refreshing raffles and wins in parallel; the message content
 * itself is never read.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Raffles.Model.Dto;
using BRITEVEX.Shared.Raffles.Service;

namespace BRITEVEX.Shared.Raffles.Controller
{
    public class RaffleWinMessageHandler : GenericMessageHandler<WinRaffleMessageDto>
    {
        private readonly IRafflesService _rafflesService;

        public RaffleWinMessageHandler(IRafflesService rafflesService)
        {
            _rafflesService = rafflesService;
        }

        public override Task HandleMessage(WinRaffleMessageDto message)
        {
            // The returned task finishes once both refreshes complete, and faults if either fails.
            return Task.WhenAll(_rafflesService.RefreshRaffles(), _rafflesService.RefreshWins());
        }
    }
}
