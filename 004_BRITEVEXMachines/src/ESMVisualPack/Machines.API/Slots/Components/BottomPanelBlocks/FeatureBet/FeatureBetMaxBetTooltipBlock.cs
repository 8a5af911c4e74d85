/*
 * Makes the max bet tooltip show the composite total bet computed for the bet manager's maximum
 * total bet. It does this by overriding GetTooltipValue, which otherwise comes from the base
 * tooltip block.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.FeatureBet
{
    public class FeatureBetMaxBetTooltipBlock : MaxBetTooltipBlock
    {
        private readonly ICompositeTotalBet _compositeTotalBet;

        public FeatureBetMaxBetTooltipBlock(Game game, IMaxBetTooltip tooltip, BetManager betManager, ICompositeTotalBet compositeTotalBet) 
            : base(game, tooltip, betManager)
        {
            _compositeTotalBet = compositeTotalBet;
        }

        protected override double GetTooltipValue()
        {
            return _compositeTotalBet.GetCompositeTotalBet(BetManager.MaxTotalBet);
        }
    }
}
