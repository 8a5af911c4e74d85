/*
 * Builds the popup for retriggered free spins. It loads RetriggerFreeSpinsPopup from the stored
 * scene path, writes the spin's RetriggerFreeSpinsWon into the free-spin texts and sends the show
 * event. For example, 5 extra spins are shown as the text 5.
 */
using ContentSystem.Scenes;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal class RetriggerFreeSpinPopupBuilder : IFreeSpinPopupBuilder
    {
        private readonly string _path;

        public RetriggerFreeSpinPopupBuilder(string path)
        {
            _path = path;
        }

        public FreeSpinsPopupBase CreatePopup(MachinesUIFactory factory, SpinResponseEx currentResponse, StartGameResponseEx startGameResponse = null)
        {
            return factory.CreateAndInitialize<RetriggerFreeSpinsPopup>(_path, SceneVersion.V3)
                          .WithSpinsWin(currentResponse.Spin.RetriggerFreeSpinsWon.ToString())
                          .ShowPopup();
        }
    }
}
