/*
 * Builds the base free-spin indicator and then makes that same bottom-panel indicator the primary
 * one too.
 */
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class FreespinIndicatorAtBottomPresenter : FreespinIndicatorPresenter
    {
        public FreespinIndicatorAtBottomPresenter(GameEnvironment gameEnvironment, MachinesEventAggregator eventAggregator, IFreespinIndicator freespinIndicator)
            : base(gameEnvironment, eventAggregator, freespinIndicator)
        {
            // The base constructor has already set SecondaryFreeSpinIndicator to the new facade.
            // Copying it therefore points both the primary and the secondary indicator at the
            // bottom one.
            SetActiveBottomFsIndicator(gameEnvironment);
        }

        private static void SetActiveBottomFsIndicator(GameEnvironment gameEnvironment)
        {
            gameEnvironment.PrimaryFreeSpinIndicator = gameEnvironment.SecondaryFreeSpinIndicator;
        }
    }
}
