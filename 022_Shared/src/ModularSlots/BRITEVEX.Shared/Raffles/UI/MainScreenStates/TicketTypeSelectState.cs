/*
 * Lets the player choose between silver and golden tickets. SetModel writes the ticket count for
 * each type to the view. Enter subscribes to the two type buttons and OnExit unsubscribes them.
 */
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
    public class TicketTypeSelectState : MainScreenState
    {
        public override void SetModel(IRafflesModel model)
        {
            View.SetSilverTicketsCount(model.GetTicketsByType(RaffleType.Silver).Count);
            View.SetGoldenTicketsCount(model.GetTicketsByType(RaffleType.Golden).Count);
        }

        public override void Enter()
        {
            View.MainScene_TicketsType();
            View.ButtonsCount_BtnDisable();

            // These subscriptions are undone only in OnExit, so calling Enter twice without OnExit
            // in between would run each handler twice per click.
            View.SilverTicketTypeButton.Clicked += OnSilverSelected;
            View.GoldenTicketTypeButton.Clicked += OnGoldenSelected;
        }

        public override void OnExit()
        {
            View.SilverTicketTypeButton.Clicked -= OnSilverSelected;
            View.GoldenTicketTypeButton.Clicked -= OnGoldenSelected;
        }

        private void OnSilverSelected()
        {
            OnTypeSelected(RaffleType.Silver);
        }

        private void OnGoldenSelected()
        {
            OnTypeSelected(RaffleType.Golden);
        }

        /// <summary>
        /// Both buttons end here and pass the chosen type to the view's SelectTicketType.
        /// </summary>
        private void OnTypeSelected(RaffleType type)
        {
            View.SelectTicketType(type);
        }
    }
}
