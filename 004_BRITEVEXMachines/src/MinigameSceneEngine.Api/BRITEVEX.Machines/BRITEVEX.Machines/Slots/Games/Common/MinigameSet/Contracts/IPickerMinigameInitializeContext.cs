/*
 * Joins the data and action initialize contexts of a picker minigame into one interface with no
 * members of its own.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameInitializeContext : IPickerMinigameDataInitializeContext, IPickerMinigameActionInitializeContext
    {
    }
}
