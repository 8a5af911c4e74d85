/*
 * Registers the three out-of-coins command variants under the "PlayOnLowBet" topic, so each
 * command name routes to its own flow implementation.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Machines.PlayOnLowBet.Command;

namespace BRITEVEX.Machines.PlayOnLowBet
{
    public class PlayOnLowBetCommandBinder : GenericCommandBinder
    {
        public PlayOnLowBetCommandBinder(IEventBusSubscriber subscriber)
            : base(subscriber, "PlayOnLowBet")
        {
            // Each command name maps to one command class; a caller picks the variant by name.
            Bind("RunOutOfCoins").To<RunOutOfCoinsFlowCommand>().Build();
            Bind("RunOutOfCoinsSeahawk").To<SeahawkRunOutOfCoinsFlowCommand>().Build();
            Bind("RunOutOfCoinsCompositeBet").To<CompositeBetRunOutOfCoinsFlowCommand>().Build();
        }
    }
}
