/*
 * Shows the screen when no raffle is active, disabling the raffle scene and count buttons. It
 * enables the see-last-draw button only if the model has at least one draw result.
 */
using System.Linq;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
    public class NoActiveRaffleState : MainScreenState
    {
        private bool _hasLastDraw;

        public override void SetModel(IRafflesModel model)
        {
            // Any() only tests for presence, so one draw result is enough to enable the button.
            _hasLastDraw = model.GetDrawResults().Any();
            // Touches View right away, so Init must have run before SetModel.
            UpdateLastResultButton();
        }

        public override void Enter()
        {
            // Applied again on entry so the button matches the most recent SetModel.
            UpdateLastResultButton();
            View.MainScene_RafflesDisable();
            View.ButtonsCount_BtnDisable();
        }

        public override void OnExit()
        {
            // Matches the base OnExit and resets the info buttons.
            View.InfoBtnStates_Default();
        }

        private void UpdateLastResultButton()
        {
            if (_hasLastDraw)
            {
                View.BtnSeeLastDraw_Up();
            }
            else
            {
                View.BtnSeeLastDraw_Dis();
            }
        }
    }
}
