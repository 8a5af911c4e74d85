/*
 * Builder that creates the self-closing end-of-free-spins popup from the path given at
 * construction; like the plain builder, it ignores the spin and start-game responses.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    class EndFreeSpinsAutoClosePopupBuilder : IEndFreeSpinPopupBuilder
    {
        readonly string _path;

        public EndFreeSpinsAutoClosePopupBuilder(string path)
        {
            _path = path;
        }

        public EndFreespinsPopup CreatePopup(MachinesUIFactory factory, SpinResponseEx currentResponse, StartGameResponseEx startGameResponse = null)
        {
            return factory.CreateAndInitialize<EndFreeSpinsAutoClosePopup>(_path);
        }
    }
}
