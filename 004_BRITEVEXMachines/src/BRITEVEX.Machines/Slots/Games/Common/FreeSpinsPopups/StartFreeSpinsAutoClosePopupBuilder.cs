/*
 * Builds the auto-closing start popup the same way as the plain start builder.
 * StartFreeSpinsAutoClosePopup is loaded from the stored path, given the spin's TotalFreeSpins as
 * text and sent to its show state.
 */
using ContentSystem.Scenes;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal class StartFreeSpinsAutoClosePopupBuilder : IFreeSpinPopupBuilder
    {
        private readonly string _path;

        public StartFreeSpinsAutoClosePopupBuilder(string path)
        {
            _path = path;
        }

        public FreeSpinsPopupBase CreatePopup(MachinesUIFactory factory, SpinResponseEx currentResponse, StartGameResponseEx startGameResponse = null)
        {
            return factory.CreateAndInitialize<StartFreeSpinsAutoClosePopup>(_path, SceneVersion.V3)
                          .WithSpinsWin(currentResponse.Spin.TotalFreeSpins.ToString())
                          .ShowPopup();
        }
    }
}
