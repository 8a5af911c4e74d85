/*
 * Asks the raffles service which tickets a purchase at the given prices would award. When there is
 * a positive reward, it shows the silver and golden counts on the supplied view, and the result
 * tells whether the view was filled.
 */
namespace BRITEVEX.Shared.Raffles.Controller
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Core.Utils;
    using Service;
    using UI;

    public class ShowRaffleTicketsIndicationCommand
    {
        private readonly IRafflesService _rafflesService;

        public ShowRaffleTicketsIndicationCommand(IRafflesService rafflesService)
        {
            _rafflesService = rafflesService;
        }

        public Task<bool> Execute(CancellationToken cancellationToken, double price, IRaffleTicketsRewardIndication view)
        {
            return Execute(cancellationToken, new[] { price }, view);
        }

        public async Task<bool> Execute(CancellationToken cancellationToken, double[] prices, IRaffleTicketsRewardIndication view)
        {
            var paymentRewards = await _rafflesService.GetPaymentRewards(prices);

            // Cancellation is checked only after the fetch; when it is set, the view is left
            // untouched and false is returned.
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            var dataIsSetted = false;
            // Picks the first non-null entry with at least one positive count, so {Silver: 0,
            // Golden: 0} is skipped while {Silver: 2} is taken. An absent key leaves that count at
            // its default value.
            var rewards = paymentRewards.RewardInfos.FirstOrDefault(r => r != null && r.Rewards.Values.Any(v => v > 0));
            if (rewards != null)
            {
                rewards.Rewards.TryGetValue(Model.RaffleType.Silver, out var silverTickets);
                rewards.Rewards.TryGetValue(Model.RaffleType.Golden, out var goldenTickets);
                view.SetRaffleTicketsReward(silverTickets, goldenTickets);

                dataIsSetted = true;
            }

            return dataIsSetted;
        }
    }
}
