/*
 * Presenter factory that can fix the line count shown in the welcome text instead of using the bet
 * manager's maximum.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    internal class CustomLinesTextFaceliftBottomPanelPresenterFactory : HouseOfFunFaceliftBottomPanelPresenterFactory
    {
        private readonly int _winLinesCount;

        /// <summary>
        /// The default of -1 means BetManager.MaxLines is read when the presenter is created. Any
        /// other value, for example 20, is shown as it is.
        /// </summary>
        public CustomLinesTextFaceliftBottomPanelPresenterFactory(int winLinesCount = -1)
        {
            _winLinesCount = winLinesCount;
        }

        public override IBottomPanelPresenter CreateWelcomeTextPresenter()
        {
            var winLinesCount = _winLinesCount == -1 ? BetManager.MaxLines : _winLinesCount;
            var text = AppResources.Facelift_Slot_Bottom_Panel_Lines_Count;
            return new WelcomeTextInTotalWinPresenter(BottomPanel, winLinesCount, text);
        }
    }
}
