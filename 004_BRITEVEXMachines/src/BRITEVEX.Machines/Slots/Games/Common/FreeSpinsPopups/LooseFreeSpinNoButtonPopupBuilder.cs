/*
 * Builds the self-closing end-of-free-spins popup from the stored scene path. It returns the popup
 * without setting a spin count or sending a show event, and reads neither response.
 */
using ContentSystem.Scenes;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal class LooseFreeSpinNoButtonPopupBuilder : IEndFreeSpinPopupBuilder
    {
        private readonly string _path;

        public LooseFreeSpinNoButtonPopupBuilder(string path)
        {
            _path = path;
        }

        public virtual EndFreespinsPopup CreatePopup(MachinesUIFactory factory, SpinResponseEx currentResponse, StartGameResponseEx startGameResponse = null)
        {
            return factory.CreateAndInitialize<LooseFreeSpinsNoButtonPopup>(_path, SceneVersion.V3);
        }
    }
}
