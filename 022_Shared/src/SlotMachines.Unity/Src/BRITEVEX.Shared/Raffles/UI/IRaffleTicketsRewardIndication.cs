/*
 * Lets a view show silver and golden ticket reward counts.
 */
namespace BRITEVEX.Shared.Raffles.UI
{
    public interface IRaffleTicketsRewardIndication
    {
        void SetRaffleTicketsReward(int silverTicketAmount, int goldenTicketAmount);
    }
}
