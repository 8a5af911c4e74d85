/*
 * Starts the free spins picker game; takes no arguments, returns nothing.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPicker
{
    public interface IFreeSpinsPickerLauncher
    {
        void StartPickerGame();
    }
}
