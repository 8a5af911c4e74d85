/*
 * Shows the low-balance popup for games with a composite total bet. It sends the PlayOnLowBet
 * command with the current and minimum total bets converted to composite values.
 */
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet
{
    public class CompositeTotalBetShowLowBalancePopupComponent : SlotComponentBase, ICompositeTotalBetShowLowBalancePopup
    {
        private readonly BetManager _betManager;
        private readonly ICompositeTotalBet _compositeTotalBet;
        private readonly GenericCommandProxy _commandProxy;

        public CompositeTotalBetShowLowBalancePopupComponent(BetManager betManager, ICompositeTotalBet compositeTotalBet,
            GenericCommandProxy commandProxy)
        {
            _betManager = betManager;
            _compositeTotalBet = compositeTotalBet;
            _commandProxy = commandProxy;
        }

        /// <summary>
        /// Returns the command's task, so callers can await the popup flow.
        /// </summary>
        public System.Threading.Tasks.Task ShowPopup()
        {
            // Both bets go through GetCompositeTotalBet, so the popup receives composite amounts
            // rather than raw BetManager values. This component and its Scope are passed along as
            // well.
            var outOfCoinsFlowParams = new Machines.PlayOnLowBet.Params.OutOfCoinsFlowParams(
                this, 
                _compositeTotalBet.GetCompositeTotalBet(_betManager.TotalBet),
                _compositeTotalBet.GetCompositeTotalBet(_betManager.MinTotalBet),
                Scope);

            return _commandProxy.Execute("PlayOnLowBet", "RunOutOfCoinsCompositeBet", outOfCoinsFlowParams);
        }
    }
}
