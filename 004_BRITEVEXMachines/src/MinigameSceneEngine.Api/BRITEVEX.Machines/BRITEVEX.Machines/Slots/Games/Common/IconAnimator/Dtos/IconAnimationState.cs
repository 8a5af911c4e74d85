/*
 * Icon animation lifecycle: None, zero and default, then Started, Finished.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Dtos
{
    public enum IconAnimationState
    {
        None,
        Started,
        Finished
    }
}
