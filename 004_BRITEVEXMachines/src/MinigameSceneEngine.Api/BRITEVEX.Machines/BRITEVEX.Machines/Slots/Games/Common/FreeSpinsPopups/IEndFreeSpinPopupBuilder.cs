/*
 * Creates the end-free-spins popup from a UI factory and current spin response; the start-game
 * response defaults to null.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal interface IEndFreeSpinPopupBuilder
    {
        EndFreespinsPopup CreatePopup(MachinesUIFactory factory, SpinResponseEx currentResponse, StartGameResponseEx startGameResponse = null);
    }
}
