/*
 * Sets the shown total win to a given amount.
 */
namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces
{
    public interface IBottomPanelTotalWinSettable
    {
        void SetTotalWin(double winAmount);

    }
}
