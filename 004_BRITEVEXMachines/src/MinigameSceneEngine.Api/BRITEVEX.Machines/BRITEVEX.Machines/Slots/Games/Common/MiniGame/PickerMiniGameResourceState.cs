/*
 * Resource state of a picker minigame; None is zero, the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame
{
    public enum PickerMiniGameResourceState
    {
        None,
        ResourceLoaded,
        ResourceUnloaded
    }
}
