/*
 * Writes a welcome text into the total-win field once, at construction. The item count fills
 * placeholder {0}, so "Collect {0}" with 5 gives "Collect 5". Dispose does nothing.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class WelcomeTextInTotalWinPresenter : IBottomPanelPresenter
    {
        public WelcomeTextInTotalWinPresenter(FaceliftMachineBottomPanel bottomPanel, int itemCount, string welcomeTextPattern)
        {
            bottomPanel.SetWelcomeTextIntoTotalWin(string.Format(welcomeTextPattern, itemCount));
        }

        public void Dispose()
        {
        }
    }
}
