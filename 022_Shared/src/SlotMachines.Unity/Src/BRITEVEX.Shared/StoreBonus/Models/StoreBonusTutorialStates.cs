/*
 * Store bonus tutorial progress: either not shown, or the PP step shown.
 */
namespace BRITEVEX.Shared.StoreBonus.Models
{
    public enum StoreBonusTutorialStates
    {
        NotShown,
        PPStepShown
    }
}
