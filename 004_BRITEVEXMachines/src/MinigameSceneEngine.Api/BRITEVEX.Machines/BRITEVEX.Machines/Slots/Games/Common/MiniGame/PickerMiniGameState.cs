/*
 * Picker minigame progress: None by default, then Started, Finished.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame
{
    public enum PickerMiniGameState
    {
        None,
        Started,
        Finished
    }
}
